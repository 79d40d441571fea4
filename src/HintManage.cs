/*
 * Floating toast text that rises 100 units while fading over 1.5 seconds and then destroys itself;
 * while it is the quit hint, a further Escape press quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HintManage : MonoBehaviour
{
    private Transform m_Transform;
    private Text m_Text;
    void Awake()
    {
        m_Transform = gameObject.GetComponent<Transform>();
        m_Text = m_Transform.GetComponent<Text>();
    }

    //delete itself，Input.GetKeyDown
    void Start()
    {
        m_Transform.DOMoveY(m_Transform.position.y + 100, 1.5f);
        m_Text.DOColor(new Color(0,0,0,100f/255f),1.5f);
        Destroy(gameObject, 1.5f);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // ShowUIManage spawns this hint on the first Escape, so a press while it still lives
            // is the second one.
            if (m_Text.text == ShowUIManage.hint_GameQuit)
            {
                Application.Quit();
            }
        }
    }
    public void SetHintInfo(string str)
    {
        m_Text.text = str;
    }
}
