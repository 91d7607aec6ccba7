/*
 * A test-only button that adds 500 saved coins, refreshes the coin label and reloads the menu.
 * Outside test mode it destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BtnGetMoney : MonoBehaviour {
    public GameObject initObj;
    
    public virtual void Awake() {
        if (!GlobalValues.isTest) {
            Destroy(gameObject);
        }
    }
    
    public virtual void onBtn() {
        // For example, 1200 coins become 1700, which the label shows as "1700" and which is saved
        // under "coin".
        GlobalValues.coin += 500;
        GlobalValues.coinText.GetComponent<Text>().text = GlobalValues.coin + string.Empty;
        PlayerPrefs.SetInt("coin", GlobalValues.coin);
        PlayerPrefs.Save();
        Application.LoadLevel("menu");
    }
}
