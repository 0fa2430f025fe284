/*
 * Shows the player's points in the shop and opens the buy popup for each item. Each item method
 * first activates the popup, then calls ShowItemPopUp with a title, a description, a price of 10,
 * the balance to check and the item. The arrow packs and the ghost arrow pack check
 * Game.totalScore, while the multipliers and the board freezer check LevelManager.instance.Score.
 * ItemPurchased is called back by the popup to take the price from Game.totalScore and redraw the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    public Text points;

    /// <summary>
    /// Set in Start and read by ShopBuyItemPopup.BuyItem to report a purchase.
    /// </summary>
    public static ShopManager instance;

    /// <summary>
    /// ShopBuyItemPopup.BuyItem switches on these members to tell which item was bought.
    /// </summary>
    public enum ShopeItem
    {
        FiveArrowPack,
        TenArrowPack,
        FifteenArrowPack,
        TwentyArrowPack,
        TwentyFiveArrowPack,
        GhostArrowPack,
        Multiplier2x,
        Multiplier3x,
        BoardFreezer
    }

    // Use this for initialization
    void Start () {
        instance = this;
        // The label is set here and redrawn only in ItemPurchased, so score changes made elsewhere
        // do not show until then.
        points.text = "Points: " + Game.totalScore.ToString();
	}
	
	void FiveArrowPack()
    {
        // The popup must be active before ShowItemPopUp runs, since that call positions it on
        // screen; the static instance must already be set or this line throws.
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("5Arrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.FiveArrowPack);
    }

    void TenArrowPack()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("10Arrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.TenArrowPack);
    }

  
    void FifteenArrowPack()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
       
        ShopBuyItemPopup.instance.ShowItemPopUp("15Arrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.FifteenArrowPack);
    }
  
    void TwentyArrowPack()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("20Arrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.TwentyArrowPack);
    }

    void TwentyFiveArrowPack()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("25Arrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.TwentyFiveArrowPack);
    }

    void GhostArrowPack()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("GhostArrow Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,Game.totalScore,ShopeItem.GhostArrowPack);
    }
    
    void Multiplier_3x()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        // The affordability check uses LevelManager.instance.Score, while a purchase still deducts
        // from Game.totalScore in ItemPurchased.
        ShopBuyItemPopup.instance.ShowItemPopUp("Multiplier 3x Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,LevelManager.instance.Score, ShopeItem.Multiplier3x);
    }
    
    void Multiplier_2x()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("Multiplier 2x Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,LevelManager.instance.Score, ShopeItem.Multiplier2x);
    }

    void BoardFreezer()
    {
        ShopBuyItemPopup.instance.gameObject.SetActive(true);
        ShopBuyItemPopup.instance.ShowItemPopUp("BoardFreezer Pack", "This pack contain 5 arrows,so user can start there game with minimum 5 arrows.",10,LevelManager.instance.Score, ShopeItem.BoardFreezer);
    }

    internal void ItemPurchased(int price)
    {
        // No lower bound here: for example, a total of 25 with a price of 10 becomes 15 and the
        // label reads "Points: 15".
        Game.totalScore -= price;
        points.text = "Points: " + Game.totalScore.ToString();
    }
}
