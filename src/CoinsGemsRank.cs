/*
 * On each enable, fetches the player record again from DatabaseGetter and shows its coins, gems
 * and rank as text.
 */
using UnityEngine;

public class CoinsGemsRank : MonoBehaviour {

    public UILabel    coins;
    public UILabel    gems;
    public UILabel    rank;
    private DatabaseInformation.PlayerInfo playerInfo;
    void OnEnable()
    {
        playerInfo = DatabaseGetter.GetPlayerInformation();
        coins.text = playerInfo.coins.ToString();
        gems.text  = playerInfo.gems.ToString();
        rank.text  = playerInfo.rank.ToString();
    }
}
