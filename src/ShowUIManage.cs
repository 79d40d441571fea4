/*
 * Popup factory that loads the Hint, NumHint and Detail prefabs from Resources and instantiates
 * them under the Canvas or its BossBG child. It fills their text through each prefab's manager.
 * Its static strings hold the popup texts, and HintManage compares against hint_GameQuit to
 * recognise the quit toast.
 */
using UnityEngine;

public class ShowUIManage : MonoBehaviour
{
    public static ShowUIManage instance;

    private Transform parent_Transform;
    private Transform bossBG_Transform;
    private GameObject prefab_Hint;
    private GameObject prefab_NumHint;
    private GameObject prefab_Detail;
    //物资不足
    public static string hint_GoldLack = "金币不足";
    //再按一次返回键可退出游戏
    public static string hint_GameQuit = "再按一次返回键可退出游戏";

    public static string hint_Invest_Win = "投资成功";
    public static string hint_Invest_Lose = "投资失败";

    public static string hint_Beg_VIP = "已开通财源滚滚，将自动进行乞讨";
    
    public static string detail_Pay = "【财源滚滚】激活财源滚滚需花费10元，包含150w秒的激活时间，可联系群主进行激活\n获得100%的离线收益（未激活收益50%）\n离线时长增加至12小时（未激活时长3小时）\n每秒自动获取2次乞讨收益（离线也会获取）\n额外赠送1个财富之光\n观看广告也可进行激活，每看一次广告增加9000秒的激活时间，通过此方法最高可增加至8w秒\n（通过观看广告激活的财源滚滚不会获得财富之光）";

    //游戏打开Detail
    public static string detail_GameStart = "【魔王】拥有900亿亿血的魔王来袭，因为魔王在天上只能用金币砸，用最短的时间来打败它，打败后可获得财富之光\n【砸钱】消耗当前金币的20%金币量砸向魔王，最低为1，消耗多少金币就能砸多少血\n【财富之光】据说是某位英雄去魔物大陆讨伐魔物时所遗，后被魔王所获，散发着主角光环的圣物，每个可使所有收益额外获得10%\n【离线】离线时长最高为3小时，离线收益为50%，可通过激活财源滚滚提升";
    //打乱源码报错detail
    public static string  detail_GameBug = "检测到游戏异常，即将闪退，请更新至最新版本，如有疑问请及时反馈";
    //魔王击败Detail
    public static string detail_BossDie;

    private void Awake()
    {
        instance = this;
        // The scene needs an object named Canvas with a child BossBG; if one is missing, the
        // lookup gives null and the chained GetComponent throws.
        parent_Transform = GameObject.Find("Canvas").GetComponent<Transform>();
        bossBG_Transform = parent_Transform.Find("BossBG").GetComponent<Transform>();
        prefab_Hint = Resources.Load<GameObject>("Hint");
        prefab_NumHint = Resources.Load<GameObject>("NumHint");
        prefab_Detail = Resources.Load<GameObject>("Detail");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press spawns a new quit hint; a press while an earlier one is still
            // alive also makes that hint quit the application.
            ShowHint(hint_GameQuit);
        }
    }

    public void ShowHint(string info)
    {

        // Instantiate runs the prefab's Awake first, so its cached Text exists before SetHintInfo.
        GameObject go = Instantiate(prefab_Hint, parent_Transform);
        go.GetComponent<HintManage>().SetHintInfo(info);
    }

    public void ShowNumHint(string info,Color color)
    {

        GameObject go = Instantiate(prefab_NumHint, bossBG_Transform);
        go.GetComponent<NumHintManage>().SetHintInfo(info,color);
    }

    public void ShowDetail(string info)
    {
        GameObject go = Instantiate(prefab_Detail, parent_Transform);
        go.GetComponent<DetailManage>().SetDetailInfo(info);
    }

    public void ShowDetail_BossDie()
    {
        // Elapsed seconds from TimeManage are shown with group separators.
        string info = "魔王已被打败，清空除财富之光和财源滚滚外的其他数据，游戏将会自动重新开始\n获得奖励财富之光 <color=red>1</color> 个\n本次击杀耗时 <color=red>" + TimeManage.instance.Time_Num.ToString("N0") + "</color> 秒";
        ShowDetail(info);
    }

    //打乱源码报错detail
    public void ShowDetail_GameBUG()
    {
        ShowDetail(detail_GameBug);
        // Invoked by method name, so renaming GameQuit silently stops the delayed quit.
        Invoke("GameQuit", 3f);
    }


    private void GameQuit()
    {
        Application.Quit();
    }
}
