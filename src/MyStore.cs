using Sce.PlayStation.Core.Services;
using Sce.PlayStation.HighLevel.UI;

namespace TowerAndShooting2
{
	/// <summary>
	/// Store screen (UI toolkit). One product per upgrade of the customize screen: HP, Bomb and
	/// Laser. A paid purchase raises the matching maximum by one customize step and saves it.
	/// </summary>
	public class MyStore : Scene
	{
		// Product labels asked of the purchase service, in the order HP, Bomb, Laser.
		public static readonly string[] ProductLabels = { "HPUp", "BombAdd", "LaserAdd" };
		private static readonly string[] ProductNames = { "HP UP", "Bomb Add", "Laser Add" };

		private InAppPurchaseDialog Dialog = new InAppPurchaseDialog();

		private Label[] ProductNameLabels = new Label[3];
		private Label MessageLabel;

		/// <summary>
		/// Game passes null for both values; the store reads neither.
		/// </summary>
		public MyStore(object aOwner, object aArgs)
		{
			for(int i = 0; i < ProductLabels.Length; i++)
			{
				int intProduct = i;
				
				ProductNameLabels[i] = new Label();
				ProductNameLabels[i].SetPosition(200, 120 + i * 80);
				ProductNameLabels[i].SetSize(360, 50);
				RootWidget.AddChildLast(ProductNameLabels[i]);
				ProductLabel(i);
				
				var buyButton = new Button();
				buyButton.Text = "Buy";
				buyButton.SetPosition(600, 120 + i * 80);
				buyButton.SetSize(160, 50);
				buyButton.ButtonAction += (sender, e) => Buy(intProduct);
				RootWidget.AddChildLast(buyButton);
			}
			
			MessageLabel = new Label();
			MessageLabel.Text = "Touch Buy to purchase.";
			MessageLabel.SetPosition(200, 360);
			MessageLabel.SetSize(560, 50);
			RootWidget.AddChildLast(MessageLabel);
			
			var backButton = new Button();
			backButton.Text = "Back";
			backButton.SetPosition(400, 440);
			backButton.SetSize(160, 60);
			backButton.ButtonAction += (sender, e) =>
			{
				// As when the other screens close back to the title: the title ticks wait 60
				// frames so this touch cannot also pick a menu entry.
				Game.Instance.IntOneScan = 60;
				Game.store = null;
			};
			RootWidget.AddChildLast(backButton);
		}
		
		private void ProductLabel(int aProduct)
		{
			Customize customize = Game.Instance.ObjCustomize;
			switch(aProduct)
			{
			case 0:
				ProductNameLabels[0].Text = ProductNames[0] + " +10  (Max " + customize.IntHPUpMax.ToString() + ")";
				break;
			case 1:
				ProductNameLabels[1].Text = ProductNames[1] + " +1  (Max " + customize.BytBombCountUpMax.ToString() + ")";
				break;
			default:
				ProductNameLabels[2].Text = ProductNames[2] + " +10  (Max " + customize.IntLaser00CountUpMax.ToString() + ")";
				break;
			}
		}
		
		private void Buy(int aProduct)
		{
			if(!Dialog.Purchase(ProductLabels[aProduct]))
			{
				// Not paid: nothing changes and nothing is saved.
				MessageLabel.Text = ProductNames[aProduct] + " : not purchased.";
				return;
			}
			
			// One step of the customize screen: HP 10, Bomb 1, Laser 10.
			Customize customize = Game.Instance.ObjCustomize;
			switch(aProduct)
			{
			case 0:
				customize.IntHPUpMax += 10;
				break;
			case 1:
				customize.BytBombCountUpMax++;
				break;
			default:
				customize.IntLaser00CountUpMax += 10;
				break;
			}
			Save.CustomizeSave();
			
			ProductLabel(aProduct);
			MessageLabel.Text = ProductNames[aProduct] + " : purchased.";
		}
	}
}
