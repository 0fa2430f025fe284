/*
 * A purchase confirmation popup that ShopManager activates and fills through the static instance.
 * It is shown by setting its local position to zero and hidden by moving it down to y -430.
 * ShowItemPopUp keeps the price and item, and BuyItem passes that price to
 * ShopManager.ItemPurchased before moving the panel away.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuyItemPopup : MonoBehaviour {

    [SerializeField]
    private Text itemDescriptionText;
    private RectTransform myRectTransform;
    private int priceItem;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text insufficentText;

    [SerializeField]
    private Button buyButton;

    private ShopManager.ShopeItem currentItem;

    public static ShopBuyItemPopup instance;
	// Use this for initialization
	void Start () {
        // Set in Start, which Unity runs only once the object has been active, so callers that
        // read instance need it to have been active at least once.
        instance = this;
        myRectTransform = GetComponent<RectTransform>();
	}
	
    public void ShowItemPopUp(string title, string itemDescription, int priceItem, int currentSum, ShopManager.ShopeItem item)
    {
        // The button and warning are reset on every call, because the popup is reused for each
        // item.
        buyButton.enabled = true;
        insufficentText.enabled = false;
        titleText.text = title;
        itemDescriptionText.text = itemDescription;

        this.priceItem = priceItem;
        currentItem = item;

        // Buying is blocked only when the balance is below the price: with price 10, a balance of
        // 9 turns off the button and shows the warning, while 10 allows it.
        if(currentSum < priceItem)
        {
            buyButton.enabled = false;
            insufficentText.enabled = true;
            insufficentText.text = "You have insufficent fund";
        }

        myRectTransform.localPosition = Vector3.zero;

    }


    public void BuyItem()
    {
        switch (currentItem)
        {
            case ShopManager.ShopeItem.FiveArrowPack:
             
                break;
            case ShopManager.ShopeItem.TenArrowPack:
               
                break;
            case ShopManager.ShopeItem.FifteenArrowPack:
                
                break;
            case ShopManager.ShopeItem.TwentyArrowPack:
                
                break;
            case ShopManager.ShopeItem.TwentyFiveArrowPack:
                Debug.Log("Do 25 arrow pack logic");
                break;
            case ShopManager.ShopeItem.BoardFreezer:

                break;
            case ShopManager.ShopeItem.GhostArrowPack:

                break;
            case ShopManager.ShopeItem.Multiplier2x:

                break;
            case ShopManager.ShopeItem.Multiplier3x:

                break;
        }

        // Deducts the stored price, then moves the panel off screen but leaves it active.
        ShopManager.instance.ItemPurchased(priceItem);
        myRectTransform.localPosition = new Vector3(0, -430, 0);
    }

    public void CancelShopBuyItemPopup()
    {
        // Moves the panel off screen as well as deactivating it.
        myRectTransform.localPosition = new Vector3(0, -430, 0);
        gameObject.SetActive(false);
    }

}
