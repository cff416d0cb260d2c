/*
 * Fills the daily-bonus panel from PlayerPrefs: the day picture follows "Day", and the coin count
 * comes from "attemptsInCompany", or from "attemptsInEndless" on day 7, which also swaps the coin
 * picture, size and caption. Start is public because MenuController calls it again before showing
 * the window, and Accept hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardWindow : MonoBehaviour {

    public GameObject countDays;
    public GameObject shine1;
    public GameObject countCoins;
    public GameObject imageCoins;
    public GameObject shine2;
    public GameObject roundText;
    public GameObject accept;
    public int currentDay;
    public int currentCoins;
    private bool shifted;

	public void Start () {
        currentDay = PlayerPrefs.GetInt("Day", 1);
        currentCoins = PlayerPrefs.GetInt("attemptsInCompany", 1);
        // Sprite names follow the day number, e.g. Day 4 loads "daily bonus/daily_4".
        countDays.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/daily bonus/daily_" + currentDay);
        if (currentDay == 7)
        {
            currentCoins = PlayerPrefs.GetInt("attemptsInEndless", 1);
            imageCoins.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/daily bonus/bonus_daily_2");
            imageCoins.GetComponent<RectTransform>().sizeDelta = new Vector2(72, 44);
            // The offsets are relative, so they are applied on the first call only.
            if (!shifted)
            {
                shine1.transform.position = new Vector2(shine1.transform.position.x - 14, shine1.transform.position.y);
                countCoins.transform.position = new Vector2(countCoins.transform.position.x - 14, countCoins.transform.position.y);
                shine2.transform.position = new Vector2(shine2.transform.position.x + 14, shine2.transform.position.y);
                shifted = true;
            }
            // The caption comes from Localizator by key: "reward2" on day 7, "reward1" on every
            // other day.
            roundText.GetComponent<Text>().text = Localizator.GetTextValue("reward2");
        }
        else
        {
            imageCoins.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/daily bonus/bonus_daily_1");
            roundText.GetComponent<Text>().text = Localizator.GetTextValue("reward1");
        }
        // Shows whichever attempts value the branch above settled on.
        countCoins.GetComponent<Text>().text = currentCoins.ToString();
        
	}

	public void Accept () {
        gameObject.SetActive(false);
	}
}
