/*
 * Runs the boss fight. Each attack spends gold and removes the same amount from a health pool that
 * starts at long_Max. The total damage dealt so far also serves as a budget for automatic begging
 * upgrades. An attack that meets or exceeds the remaining health calls ContentManage.DataReset,
 * which restarts the run and refills the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossManage : MonoBehaviour {
    private Transform m_Transform;
    public static BossManage instance;

    #region Destroy Boss
    private long boss_Blood;
    public long Boss_Blood { get { return boss_Blood; } }
    private Text boss_Text;
    #region Action
    private Button attack_Button;
    #endregion

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/BossBG").GetComponent<Transform>();

        boss_Text = m_Transform.Find("Boss/Blood").GetComponent<Text>();
        attack_Button = m_Transform.Find("Attack").GetComponent<Button>();
        attack_Button.onClick.AddListener(AttackOnClick);
    }

    private void AttackOnClick() {
        // Cost and damage are always equal. With 0 gold only a hint is shown, 1–9 gold spends 1,
        // and more spends a fifth of the gold, so 1,000 gold spends and deals 200.
        long goldValue = GoldManage.instance.Gold_Num;
        // 有钱才能作战
        if (goldValue == 0) {
            ShowUIManage.instance.ShowHint(ShowUIManage.hint_GoldLack);
        } else if (goldValue < 10) {
            GoldManage.instance.GoldMinus(1);
            BossBloodMinus(1);
        } else {
            goldValue /= 5;
            GoldManage.instance.GoldMinus(goldValue);
            BossBloodMinus(goldValue);
        }
    }

    private void BossBloodMinus(long minusValue) {
        // 攻击Boss
        if (minusValue < boss_Blood) {
            boss_Blood -= minusValue;
            // long_Max minus the remaining health is the cumulative damage. UpgradeBeg is tried up
            // to 100 times against it and stops at the first true, when the next cost is no longer
            // covered.
            long begShowGold = DataNameManage.long_Max - boss_Blood;
            for (int i = 0; i < 100; i++) {
                if (BegManage.instance.UpgradeBeg(begShowGold)) {
                    break;
                }
            }
            DataSave();
        }
        // 杀死Boss
        else {
            ContentManage.instance.DataReset();
        }
    }

    public void DataReset() {
        boss_Blood = DataNameManage.long_Max;
        DataSave();
    }

    public void DataRead() {
        boss_Blood = DataWriteAndRead.DataRead(DataNameManage.name_Boss_Blood, DataNameManage.long_Max);
        boss_Text.text = boss_Blood.ToString("N0");
    }

    private void DataSave() {
        boss_Text.text = boss_Blood.ToString("N0");
        DataWriteAndRead.DataWrite(DataNameManage.name_Boss_Blood, boss_Blood.ToString());
    }
    #endregion
}
