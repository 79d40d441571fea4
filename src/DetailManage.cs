/*
 * Popup panel that shows a text and removes itself when its own button is clicked; ShowUIManage
 * instantiates it and fills the child "Info" text through SetDetailInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailManage : MonoBehaviour
{
    private Transform m_Transform;
    private Button m_Button;
    void Awake()
    {
        
        m_Transform = gameObject.GetComponent<Transform>();
        m_Button = gameObject.GetComponent<Button>();
        // Awake runs during Instantiate, so this listener is in place before any text is set.
        m_Button.onClick.AddListener(ButtonOnClick);
    }
    private void ButtonOnClick()
    {
        Destroy(gameObject);
    }
    public void SetDetailInfo(string str)
    {
        m_Transform.Find("Info").GetComponent<Text>().text = str;
    }
}
