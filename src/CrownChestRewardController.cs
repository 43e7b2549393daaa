/*
 * Runs the opening of a crown chest inside a reward panel. A coroutine reveals one coin reward and
 * then one or two power rewards. For each reward it starts an iTween count-up that calls the
 * UpdateReward methods by name, waits for the count-up to finish, and then adds the amount to
 * PlayerPrefs. Powers are drawn at random from those unlocked at the current level, and the second
 * power always differs from the first. Collecting spends the chest's crowns from the counter,
 * refreshes the chapter-completed panel's counter and open button, and hides this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrownChestRewardController : MonoBehaviour
{
    /// <summary>
    /// These hold the coin amount, the first power amount and the second power amount, in that
    /// order.
    /// </summary>
    private int Reward1,Reward2,Reward3;
    /// <summary>
    /// Indexed by power index: 0 hint, 1 frozen, 2 reverse. It needs an entry for every index that
    /// GetUnlockedSelectedPowers can return.
    /// </summary>
    [SerializeField]
    private Sprite[] PowersSprite;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #region INPUT_METHODS
    public void INPUT_OpenCrownChest()
    {       
        // Hiding the button before starting the coroutine prevents a second tap from starting
        // another opening.
        transform.Find("ButtonOpen").gameObject.SetActive(false);

        StartCoroutine(OpenCrownChest());        
    }
    #endregion

    #region HELPER_METHODS

    private IEnumerator OpenCrownChest()
    {
        SoundController.Instance.PlaySound((int)Sounds.BonusReward);
        yield return new WaitForSeconds(0.5f);//Animation Time

        //Coin Reward
        Reward1 = ConstVariables.PredefinedCoinRewardForBossCrownChest[Random.Range(0,ConstVariables.PredefinedCoinRewardForBossCrownChest.Length)];
        transform.Find("Coin").gameObject.SetActive(true);

        // iTween calls the method named in "onupdate" on the target object each frame. It must
        // match a public method below, and the count runs from 0 to the reward in 1 second.
        iTween.ValueTo(gameObject, iTween.Hash(
         "from", 0,
         "to", Reward1,
         "time", 1,
         "easetype", iTween.EaseType.linear,
         "onupdatetarget", gameObject,
         "onupdate", "UpdateReward1"
     ));

        // The 1.5 second wait outlasts the 1 second tween, so the counter shows the full amount
        // before the coins are saved.
        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + Reward1);
        PlayerPrefs.Save();

        //Power 1
        List<int> UnlockedSelectedPowers = GetUnlockedSelectedPowers();
        // The list always holds at least index 0 (hint), so this pick never draws from an empty
        // list.
        int SelectedPowerIndex = UnlockedSelectedPowers[Random.Range(0, UnlockedSelectedPowers.Count)];
        transform.Find("Power1").GetComponent<Image>().sprite = PowersSprite[SelectedPowerIndex];
        Reward2 = GetPowerReward(SelectedPowerIndex);//Power Reward
        transform.Find("Power1").gameObject.SetActive(true);       

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", Reward2,
            "time", 1,
            "easetype", iTween.EaseType.linear,
            "onupdatetarget", gameObject,
            "onupdate", "UpdateReward2"
        ));

        yield return new WaitForSeconds(1.5f);
        SavePowerValue(SelectedPowerIndex, Reward2);
        // Removing the first pick makes the second power a different one. For example, with freeze
        // unlocked but not reverse, the list is {0,1}; if 1 is drawn, the second power is the
        // hint.
        UnlockedSelectedPowers.Remove(SelectedPowerIndex);

        //Check if second power exist
        if (UnlockedSelectedPowers.Count > 0)
        {
            //Power 2
            SelectedPowerIndex = UnlockedSelectedPowers[Random.Range(0, UnlockedSelectedPowers.Count)];
            transform.Find("Power2").GetComponent<Image>().sprite = PowersSprite[SelectedPowerIndex];
            Reward3 = GetPowerReward(SelectedPowerIndex);//Power Reward
            transform.Find("Power2").gameObject.SetActive(true);

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0,
                "to", Reward3,
                "time", 1,
                "easetype", iTween.EaseType.linear,
                "onupdatetarget", gameObject,
                "onupdate", "UpdateReward3"
            ));

            yield return new WaitForSeconds(1.5f);
            SavePowerValue(SelectedPowerIndex, Reward3);
        }

        transform.Find("ButtonCollect").gameObject.SetActive(true);
    }

    private void SavePowerValue(int Index,int Value)
    {
        // Any index other than 0 or 1 maps to the reverse key. GetInt starts from 0 when the key
        // is missing.
        string PowerKey = Index == 0 ? "NumberOfHints" : Index == 1 ? "NumberOfFrozen" : "NumberOfReverse";
        PlayerPrefs.SetInt(PowerKey, PlayerPrefs.GetInt(PowerKey) + Value);
        PlayerPrefs.Save();
    }

    private int GetPowerReward(int Index)
    {
        if (Index == 0)
            return ConstVariables.PredefinedHintRewardForBossCrownChest[Random.Range(0, ConstVariables.PredefinedHintRewardForBossCrownChest.Length)];
        else if (Index == 1)
            return ConstVariables.PredefinedFrozenRewardForBossCrownChest[Random.Range(0, ConstVariables.PredefinedFrozenRewardForBossCrownChest.Length)];
        else if (Index == 2)
            return ConstVariables.PredefinedReverseRewardForBossCrownChest[Random.Range(0, ConstVariables.PredefinedReverseRewardForBossCrownChest.Length)];
        // Indices outside 0 to 2 give a reward of 0.
        return 0;
    }

    private List<int> GetUnlockedSelectedPowers()
    {
        List<int> AvailablePowers = new List<int>();
        AvailablePowers.Add(0);
        // The hint is always available. Frozen and reverse are added once CurrentLevel reaches
        // their unlock levels, so the list has one to three entries in ascending order.
        if (GameController.obj.CurrentLevel >= ConstVariables.FreezePowerUnlockLevel)
            AvailablePowers.Add(1);
        if (GameController.obj.CurrentLevel >= ConstVariables.ReversePowerUnlockLevel)
            AvailablePowers.Add(2);

        return AvailablePowers;
    }

    public void UpdateReward1 (int RewardValue)
    {
        // Receives each intermediate value from the coin tween. The leading spaces are part of the
        // displayed text.
        transform.Find("Coin/Reward").GetComponent<Text>().text=string.Format("   {0}", RewardValue);
    }

    public void UpdateReward2(int RewardValue)
    {
        transform.Find("Power1/Reward").GetComponent<Text>().text = string.Format("   {0}", RewardValue);
    }

    public void UpdateReward3(int RewardValue)
    {
        transform.Find("Power2/Reward").GetComponent<Text>().text = string.Format("   {0}", RewardValue);
    }

    public void INPUT_CollectCrownChestReward()
    {
        // Spends one chest's crowns from the counter, 50 for either boss type, e.g. 73 leaves 23.
        PlayerPrefs.SetInt("BossCrownChestCounter", PlayerPrefs.GetInt("BossCrownChestCounter") - (GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest));
        // Boss type 2 uses its own crowns-per-chest constant for the subtraction, the displayed
        // total and the open check alike.
        PlayerPrefs.Save();
        GameObject.Find("Canvas").transform.Find("PanelChapterCompleted/CrownChestPanel/Counter").GetComponent<Text>().text=string.Format("{0}/{1}",PlayerPrefs.GetInt("BossCrownChestCounter"), (GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest));
        // The open button is shown again only if the remaining crowns still cover another chest,
        // for example 60 left against 50 required.
        GameObject.Find("Canvas").transform.Find("PanelChapterCompleted/CrownChestPanel/ButtonOpen").gameObject.SetActive((PlayerPrefs.GetInt("BossCrownChestCounter")>=(GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest)));        
        // Deactivating the panel ends this chest; a later opening needs the open button again.
        gameObject.SetActive(false);
    }
    #endregion

}
