/*
 * Fills one shop entry's labels, buy button and level bar from the product, which must be assigned
 * before UpdateProductInfo runs. UpdateProductInfo localizes the text and hands the same product
 * to the purchase button. It then sets whether the button is enabled, and the price text, by
 * product type. Level-up products also get their bars built through CreateProgressBars. Last, it
 * shifts the title and description up or down depending on whether the product is a level-up. The
 * two bool fields with Button attributes let both methods be run from the inspector.
 */
using UnityEngine;

public class ShopModuleNew : MonoBehaviour
{
	[System.NonSerialized]
	public Product product;

	public GameObject thisObj;
	public Transform thisTrans;
	public UILabel title;
	public UILabel description;
	public UILabel price;
	public UILabel action;
	public UIButton button;
	public PurchaseButton buttonScript;
	public Transform spriteParent;
	public GameObject spriteObj;
	public Transform spriteTrans;
	
	
	public GameObject levelSegmentPrefab;
	public Transform levelSegmentParent;
	public GameObject[] levelSegments;
	public Color barActive, barInactive;
	public int barWidth = 210, barHeight = 10;
	private int spacing = 3;
	
	public int descriptionPosition = 5;
	public int descriptionPositionWithBars = -10;
	public int titlePosition = 50;
	public int titlePositionWithBars = 55;
	
	/// <summary>
	/// Width uses integer division: with barWidth 210 and 5 levels, each slot is 42 wide and sits
	/// at x = 0, 42, 84…; each sprite is 42 - 3*2 = 36 wide, so gaps appear between them.
	/// </summary>
	public void CreateProgressBars( int currentLevel = 3, int totalLevels = 5 )
	{
		levelSegmentParent.gameObject.SetActive( true );
		int eachSegmentWidth = barWidth / totalLevels;
		// The array is rebuilt only when the level count changes; otherwise the existing segments
		// are reused and just restyled.
		if ( levelSegments.Length != totalLevels )
		{
			// The old segments go with the old array.
			for ( int i = 0; i < levelSegments.Length; i++ )
			{
				if ( levelSegments[ i ] != null )
				{
					// DestroyImmediate removes the old segment at once, which also works outside
					// play mode when run from the inspector button.
					DestroyImmediate( levelSegments[ i ] );
				}
			}
			levelSegments = new GameObject[ totalLevels ];
		}
		for ( int i = 0; i < levelSegments.Length; i++ )
		{
			// Slots that are empty, either from a fresh array or because the object was destroyed,
			// get a new instance of the prefab.
			if ( levelSegments[ i ] == null )
			{
				levelSegments[ i ] = Instantiate( levelSegmentPrefab ) as GameObject;
			}
			levelSegments[ i ].name = "Segment "+ i;
			levelSegments[ i ].transform.parent = levelSegmentParent;
			levelSegments[ i ].transform.localScale = Vector3.one;
			levelSegments[ i ].transform.localRotation = Quaternion.identity;
			levelSegments[ i ].transform.localPosition = Vector3.right * eachSegmentWidth * i;
			
			UISprite thisSprite = levelSegments[ i ].GetComponent<UISprite>();
			thisSprite.width =  eachSegmentWidth - spacing * 2;
			thisSprite.height = barHeight;
			
			// For example, currentLevel 2 colours segments 0 and 1 active and the rest inactive.
			if ( i < currentLevel )
			{
				thisSprite.color = barActive;
			}
			else
			{
				thisSprite.color = barInactive;
			}
		}
	}

	[Button( typeof( ShopModuleNew ), "CreateProgressBars" )]
	public bool createProgressBars;
	
	[Button( typeof( ShopModuleNew ), "UpdateProductInfo" )]
	public bool updateProductInfo;
	
	public void UpdateProductInfo()
	{
		if ( product == null )
		{
			Debug.Log( "No product found" );
			return;
		}

		// The title falls back to the raw name when no localization key exists; the description is
		// always looked up.
		title.text = Localization.Exists( product.name ) ? Localization.Get( product.name ) : product.name;
		description.text = Localization.Get( product.description );

		buttonScript.product = product;
		
		if ( product.type == Product.Type.NonConsumable )
		{
			// For a non-consumable, value 1 means it is already owned.
			if ( product.value == 1 )
			{
				button.isEnabled = false;
				price.text = Localization.Get( Singleton<StoreManager>.Instance.purchased );
			}
			else if ( product.price > Singleton<StatsManager>.Instance.statsProfile.coins )
			{
				button.isEnabled = false;
				price.text = string.Format( "[coin] {0}", product.price.ToString( "n0", LocalisationManager.currentCulture ) );
			}
			else
			{
				button.isEnabled = true;
				price.text = string.Format( "[coin] {0} \n {1}", product.price.ToString( "n0", LocalisationManager.currentCulture ), Localization.Get( Singleton<StoreManager>.Instance.purchase_button ) );
			}
		}	
		else if ( product.type == Product.Type.LevelUp )
		{
			int maxLevel = product.max;
			int level = product.value;
			// Bars are built before the price check, so they still show when the level is maxed.
			CreateProgressBars( product.value, product.max );
			
			if ( level >= maxLevel )
			{
				// level is maxed out
				button.isEnabled = false;
				price.text = Localization.Get( Singleton<StoreManager>.Instance.upgrade_complete );
			}
			else
			{
				// The price comes from the current level's entry, so priceLevels needs at least
				// max entries; the purchase button sees the new price through the same product
				// reference.
				product.price = product.priceLevels[ level ];
				if ( product.price > Singleton<StatsManager>.Instance.statsProfile.coins )
				{
					// not enough coins
					button.isEnabled = false;
					price.text = string.Format( "[coin] {0}", product.price.ToString( "n0", LocalisationManager.currentCulture ) );
				}
				else
				{
					// player can buy the next level
					button.isEnabled = true;
					price.text = string.Format( "[coin] {0} \n {1}", product.price.ToString( "n0", LocalisationManager.currentCulture ), Localization.Get( Singleton<StoreManager>.Instance.upgrade_button ) );
				}
			}
		}
		
		Vector3 descriptionPos = description.transform.localPosition;
		descriptionPos.y = product.type == Product.Type.LevelUp ? descriptionPositionWithBars : descriptionPosition;
		description.transform.localPosition = descriptionPos;
		
		Vector3 titlePos = title.transform.localPosition;
		titlePos.y = product.type == Product.Type.LevelUp ? titlePositionWithBars : titlePosition;
		title.transform.localPosition = titlePos;
	}
}
