/*
 * Offers a coin-flip investment: a button stakes part of the gold and either doubles it back or
 * loses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvestManage : MonoBehaviour {
    private Transform m_Transform;
    private static InvestManage instance;

    private Button m_Button;

    private void Awake() {
        instance = this;
        m_Transform = GameObject.Find("Canvas/Content/MakeMoney/Invest").GetComponent<Transform>();

        m_Button = m_Transform.Find("Upgrade").GetComponent<Button>();
    }

    private void Start() {
        m_Button.onClick.AddListener(ButtonClick);
    }

    private void ButtonClick() {
        // The stake is 30% of gold, divided before multiplying so remainders are dropped, with a
        // minimum of 100. For example, 1,005 gold gives a stake of 300.
        long goldValue = GoldManage.instance.Gold_Num / 10 * 3;
        if (goldValue < 100) {
            goldValue = 100;
        }
        if (GoldManage.instance.GoldMinus(goldValue)) {
            // Random.Range with ints excludes 10, so 0–4 out of 0–9 wins half the time. A win
            // returns twice the stake through GoldAdd, which also adds the equipment bonus.
            int num = Random.Range(0, 10);
            if (num < 5) {
                GoldManage.instance.GoldAdd(goldValue * 2);
                ShowUIManage.instance.ShowHint(ShowUIManage.hint_Invest_Win);
            } else {
                ShowUIManage.instance.ShowHint(ShowUIManage.hint_Invest_Lose);
            }
        }
    }
}
