/*
 * Builds one shop module under the product grid for each store product that has a variable, keeps
 * module info current, and sizes the scrolling product panel. Awake destroys any earlier modules
 * and rebuilds them. OnEnable refreshes each module's product info and then resizes the panel from
 * the UI screen size. productModules is indexed like StoreManager.inGameProducts, with null
 * entries for products that get no module.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiShop : Singleton<GuiShop>
{
	// shop modules
	public GameObject productModulePrefab;
	public ShopModuleNew[] productModules;
	public UIElement productGrid;
	public UIPanel productPanel;
	public UIScrollView productScrollView;
	
	[Button(typeof(GuiShop), "CreateProductModules")]
	public bool createProductModules;
	[Button(typeof(GuiShop), "UpdateProductModules")]
	public bool updateProductModules;
	
	void Awake ()
	{		
		// ensures they actually get created as it's exeuted in the editor
		CreateProductModules();
	}
	
	void OnEnable()
	{
		UpdateProductModules();

		ResizePanel(Singleton<GUIManager>.Instance.screenSizeUI);	
	}	
	
	public void CreateProductModules()
	{
		for (int i=0; i<productModules.Length; i++)
		{
			if (productModules[i] != null)
			{
				// DestroyImmediate is used because this also runs in edit mode.
				DestroyImmediate(productModules[i].gameObject);
			}
		}
		
		productModules = new ShopModuleNew[Singleton<StoreManager>.Instance.inGameProducts.Length];
		for (int i=0; i<Singleton<StoreManager>.Instance.inGameProducts.Length; i++)
		{
			Product product = Singleton<StoreManager>.Instance.inGameProducts[i];

			// Removes any module the product kept from an earlier build before a new one is made.
			if (product.activeModule != null)
			{
				DestroyImmediate(product.activeModule);
			}
			
			if (!product.hasVariable)
			{
				// A product without a variable gets no module and its entry stays null; later
				// update loops skip nulls.
				continue;
			}
			
			product.activeModule = Instantiate(productModulePrefab) as GameObject;
			// Module names start with the product index, so product 3 becomes "3 " followed by its
			// id.
			product.activeModule.name = i + " " + product.id;
			product.activeModule.transform.parent = productGrid.trans;
			product.activeModule.transform.localPosition = Vector3.zero;
			product.activeModule.transform.localRotation = Quaternion.identity;
			product.activeModule.transform.localScale = Vector3.one;
			
			productModules[i] = product.activeModule.GetComponent<ShopModuleNew>();
			productModules[i].product = product;
			
			if (product.prefab != null)
			{
				productModules[i].spriteObj = Instantiate(product.prefab) as GameObject;
				productModules[i].spriteObj.name = "Sprite";
				productModules[i].spriteTrans = productModules[i].spriteObj.transform;
				productModules[i].spriteTrans.parent = productModules[i].spriteParent;
				productModules[i].spriteTrans.localPosition = Vector3.zero;
				productModules[i].spriteTrans.localRotation = Quaternion.identity;
				productModules[i].spriteTrans.localScale = Vector3.one;
			}
			
			// The grid is repositioned after each new module so modules never overlap.
			UIGrid grid = productGrid.obj.GetComponent<UIGrid>();
			grid.Reposition();
		}
	}
	
	public void UpdateProductModules()
	{
		for (int i=0; i<productModules.Length; i++)
		{
			if (productModules[i] != null)
			{
				productModules[i].UpdateProductInfo();
			}
		}
	}

	public void ResizePanel(Vector2 screenSize)
	{
		Vector2 viewSize = screenSize;
		// The visible area is 190 units shorter than the screen.
		viewSize.y -= 190;

		// resize the panels		
		productPanel.baseClipRegion = new Vector4(0, 0, viewSize.x, viewSize.y);
		productPanel.clipOffset = Vector2.zero;			
		
		//pack from the top (position correctly)
		float yPosition = (viewSize.y - productScrollView.bounds.size.y) / 2;
		productPanel.transform.localPosition = Vector2.up * yPosition;
	}
}
