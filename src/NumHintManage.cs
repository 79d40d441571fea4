/*
 * Floating number text placed at a random offset from its parent, up to 300 units across and 150
 * up or down. It rises 100 units over 1.5 seconds and is then destroyed, keeping the color given
 * by SetHintInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NumHintManage : MonoBehaviour
{
    private Transform m_Transform;
    private Transform parent_Transform;
    private Text m_Text;
    void Awake()
    {
        m_Transform = gameObject.GetComponent<Transform>();
        parent_Transform = m_Transform.parent.GetComponent<Transform>();
        m_Text = m_Transform.GetComponent<Text>();
    }

    void Start()
    {
        m_Transform.position = parent_Transform.position + new Vector3(Random.Range(-300f, 300f), Random.Range(-150f, 150f), 0);
        m_Transform.DOMoveY(m_Transform.position.y + 100, 1.5f);
        Destroy(gameObject, 1.5f);
    }
    public void SetHintInfo(string str, Color color)
    {
        m_Text.text = str;
        m_Text.color = color;
    }
}
