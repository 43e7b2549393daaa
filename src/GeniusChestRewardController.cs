/*
 * Runs the chest-opening reward sequence. The open button hides itself and starts a coroutine that
 * rolls a coin reward and then one or two power rewards from predefined tables. Each amount counts
 * up on screen through an iTween value tween and is added to PlayerPrefs once its count has
 * finished. Which powers can be offered depends on the current level, and the second power slot
 * appears only when at least two powers are unlocked. The collect button, shown at the end, takes
 * one chest's star cost from the saved counter, refreshes the level-completed panel and hides this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeniusChestRewardController : MonoBehaviour
{
    /// <summary>
    /// The rolled amounts are kept in fields so the save that follows each wait uses the same value
    /// the tween counted to.
    /// </summary>
    int Reward1, Reward2, Reward3;
    /// <summary>
    /// Indexed by power index (0 hint, 1 frozen, 2 reverse), so it needs three entries once every
    /// power is unlocked.
    /// </summary>
    [SerializeField] Sprite[] PowersSprite;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void INPUT_OpenGeniusChest()
    {
        // Hiding the button first stops a second press from starting another coroutine and paying
        // out twice.
        transform.Find("ButtonOpen").gameObject.SetActive(false);
        StartCoroutine(OpenGeniusChest());
    }
    IEnumerator OpenGeniusChest()
    {
        SoundController.Instance.PlaySound((int)Sounds.BonusReward);
        yield return new WaitForSeconds(0.5f);

        // The int overload of Random.Range excludes its maximum, so a four-entry table yields an
        // index from 0 to 3.
        Reward1 = ConstVariables.PredefinedCoinRewardForGeniusChest[Random.Range(0, ConstVariables.PredefinedCoinRewardForGeniusChest.Length)];
        transform.Find("Coin").gameObject.SetActive(true);
        // Counts the label from 0 to Reward1 over one second, calling UpdateReward1 by name on
        // each update, so that method must stay public under that name.
        iTween.ValueTo(
            gameObject,
                iTween.Hash( 
                    "from", 0, 
                    "to", Reward1, 
                    "time", 1, 
                    "easetype", iTween.EaseType.linear, 
                    "onupdatetarget", gameObject, 
                    "onupdate", "UpdateReward1")
                    );

        // Waiting 1.5 seconds outlasts the one-second tween, so the count finishes on screen
        // before the coins are saved.
        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + Reward1);
        PlayerPrefs.Save();

        List<int> UnlockedSelectedPowers = GetUnlockedSelectedPowers();

        // Hint is always in the list, so it is never empty and this pick cannot fail.
        int SelectedPowerIndex = UnlockedSelectedPowers[Random.Range(0, UnlockedSelectedPowers.Count)];
        transform.Find("Power1").GetComponent<UnityEngine.UI.Image>().sprite = PowersSprite[SelectedPowerIndex];
        Reward2 = GetPowerReward(SelectedPowerIndex);
        transform.Find("Power1").gameObject.SetActive(true);
        iTween.ValueTo(
            gameObject,
                iTween.Hash(
                    "from", 0,
                    "to", Reward2,
                    "time", 1,
                    "easetype", iTween.EaseType.linear,
                    "onupdatetarget", gameObject,
                    "onupdate", "UpdateReward2")
                    );

        yield return new WaitForSeconds(1.5f);
        SavePowerValue(SelectedPowerIndex, Reward2);

        // Remove takes the value, not a position, so the second roll cannot repeat the first
        // power.
        UnlockedSelectedPowers.Remove(SelectedPowerIndex);

        // Example: below both unlock levels the list is [0]; after removal it is empty, so only
        // the coin and one power are shown.
        if (UnlockedSelectedPowers.Count > 0)
        {
            SelectedPowerIndex = UnlockedSelectedPowers[Random.Range(0, UnlockedSelectedPowers.Count)];
            transform.Find("Power2").GetComponent<UnityEngine.UI.Image>().sprite = PowersSprite[SelectedPowerIndex];
            Reward3 = GetPowerReward(SelectedPowerIndex);
            transform.Find("Power2").gameObject.SetActive(true);
            iTween.ValueTo(
                gameObject,
                    iTween.Hash(
                        "from", 0,
                        "to", Reward3,
                        "time", 1,
                        "easetype", iTween.EaseType.linear,
                        "onupdatetarget", gameObject,
                        "onupdate", "UpdateReward3")
                        );
            yield return new WaitForSeconds(1.5f);
            SavePowerValue(SelectedPowerIndex, Reward3);
        }

        transform.Find("ButtonCollect").gameObject.SetActive(true);
    }
    void SavePowerValue(int Index, int Value)
    {
        // Any index other than 0 or 1 is saved as reverse.
        string PowerName = Index == 0 ? "NumberOfHints" : (Index == 1 ? "NumberOfFrozen" : "NumberOfReverse");
        PlayerPrefs.SetInt(PowerName, PlayerPrefs.GetInt(PowerName) + Value);
        PlayerPrefs.Save();
    }
    int GetPowerReward(int Index)
    {
        if (Index == 0) // Hint
        {
            return ConstVariables.PredefinedHintRewardForGeniusChest[Random.Range(0, ConstVariables.PredefinedHintRewardForGeniusChest.Length)];
        }
        else if (Index == 1) // Frozen
        {
            return ConstVariables.PredefinedFrozenRewardForGeniusChest[Random.Range(0, ConstVariables.PredefinedFrozenRewardForGeniusChest.Length)];
        }
        else if (Index == 2) // Reverse
        {
            return ConstVariables.PredefinedReverseRewardForGeniusChest[Random.Range(0, ConstVariables.PredefinedReverseRewardForGeniusChest.Length)];
        }

        // Reached only for an index outside 0 to 2.
        return 0;
    }

    /// <summary>
    /// 0 => Hint, 1 => Frozen, 2 => Reverse
    /// </summary>
    List<int> GetUnlockedSelectedPowers()
    {
        List<int> ReturnList = new List<int>();

        ReturnList.Add(0);

        // The two unlock levels are checked independently, so reverse can be offered while frozen
        // is not.
        if (GameController.obj.CurrentLevel >= ConstVariables.FreezePowerUnlockLevel)
            ReturnList.Add(1);
        if (GameController.obj.CurrentLevel >= ConstVariables.ReversePowerUnlockLevel)
            ReturnList.Add(2);

        return ReturnList;
    }

    public void UpdateReward1(int RewardValue)
    {
        transform.Find("Coin/Reward").GetComponent<UnityEngine.UI.Text>().text = string.Format("   {0}", RewardValue);
    }

    public void UpdateReward2(int RewardValue)
    {
        transform.Find("Power1/Reward").GetComponent<UnityEngine.UI.Text>().text = string.Format("   {0}", RewardValue);
    }

    public void UpdateReward3(int RewardValue)
    {
        transform.Find("Power2/Reward").GetComponent<UnityEngine.UI.Text>().text = string.Format("   {0}", RewardValue);
    }

    public void INPUT_CollectGeniusReward()
    {
        // Only one chest's cost is taken, so extra stars carry over: 12 stars at a cost of 10
        // leaves 2.
        PlayerPrefs.SetInt("GeniusStarCounter", PlayerPrefs.GetInt("GeniusStarCounter") - ConstVariables.NumberOfStarPerChest);
        PlayerPrefs.Save();

        GameObject.Find("Canvas").transform.Find("PanelLevelCompleted/Image/GeniusChestPanel/Counter").GetComponent<UnityEngine.UI.Text>().text = string.Format("{0}/{1}", PlayerPrefs.GetInt("GeniusStarCounter"), ConstVariables.NumberOfStarPerChest);
        // The open button is shown again only if enough stars remain for another chest.
        GameObject.Find("Canvas").transform.Find("PanelLevelCompleted/Image/GeniusChestPanel/ButtonOpen").gameObject.SetActive(PlayerPrefs.GetInt("GeniusStarCounter") >= ConstVariables.NumberOfStarPerChest);

        this.gameObject.SetActive(false);
    }
}
