/*
 * Builds the shop scene and wires it to a new ShopController. Build lays out the star, diamond and
 * health counters, three buy buttons made by Item, a character picker with a hidden price button,
 * the play and back buttons, a confirmation dialog, a failure dialog and a cover panel. Only once
 * all of these exist does it create the controller and hand each one over through Make.Set under a
 * member name. The prices shown are Common's values at the moment Build runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scene 2, shop: ShopController with its buy buttons, dialogs and the character.</summary>
    public static class ShopScene
    {
        public static void Build()
        {
            Transform canvas = Make.Ui("Canvas", null, 0, 0, 1920, 1080);
            Make.Image("Background", canvas, 960, 540);
            // One star sprite is shared by the top counter and every price tag that Item makes.
            Sprite star = new Sprite("icon_star");

            Make.Image("IconStar", canvas, 700, 1020, star);
            Text txtStar = Make.Text("TxtStar", canvas, "", 760, 1020);
            Make.Image("IconDiamond", canvas, 900, 1020);
            Text txtDiamond = Make.Text("TxtDiamond", canvas, "", 960, 1020);
            Make.Image("IconHealth", canvas, 1100, 1020);
            Text txtHealth = Make.Text("TxtHealth", canvas, "", 1160, 1020);
            Text txtTimeHealth = Make.Text("TxtTimeHealth", canvas, "", 1160, 970);

            // The buy buttons; the names are what each passes to ShowDilogTB.
            Button btnUnlock = Item("btnItemKhoa", canvas, 400, "Skip level", Common.unlockLevelPrice.ToString(), star);
            Button btnHealth = Item("btnItemThemLuot", canvas, 700, "Full life", Common.healthPrice.ToString(), star);
            Button btnHoiSinh = Item("btnItemHoiSinh", canvas, 1000, "Revive", Common.hoisinhPrice.ToString(), star);
            // The revive count text hangs under the revive button's transform, so it goes with
            // that button's object.
            Text txtHS = Make.Text("TxtHS", btnHoiSinh.transform, "", 1000, 320);

            // The character with its price tag, which buys the shown one.
            List<Sprite> sprites = new List<Sprite>();
            // Sprites player0 to player3, where the list index is the character number also used
            // to index pricePlayer.
            for (int i = 0; i < 4; i++) sprites.Add(new Sprite("player" + i));
            Image imgPlayer = Make.Image("ImgPlayer", canvas, 1500, 600, sprites[0]);
            Make.Button("btnPrev", canvas, 1350, 600);
            Make.Button("btnNext", canvas, 1650, 600);
            // Its price text starts blank, and the button is hidden because sprite 0, shown first,
            // is the character whose price is 0.
            Button btnPlayer = Item("GiaTien", canvas, 1500, "Unlock", "", star);
            btnPlayer.gameObject.SetActive(false);
            // The leading 0 lines prices up with sprite indexes: with Common's values the list is
            // {0, 30, 50, 100}, so character 2 costs 50.
            List<int> pricePlayer = new List<int> { 0 };
            pricePlayer.AddRange(Common.lPlayerPrice);

            Make.Button("BtnPlay", canvas, 1500, 150);
            Make.Button("BtnBack", canvas, 100, 1000);

            GameObject dilogTB = Make.Dialog("DilogTB", canvas);
            Text txtND = Make.Text("TxtND", dilogTB.transform, "", 960, 600);
            Make.Button("BtnYes", dilogTB.transform, 860, 400);
            Make.Button("BtnExit", dilogTB.transform, 1060, 400);
            GameObject thatBai = Make.Dialog("DialogMuaThatBai", canvas, "Not enough stars");
            RectTransform panelChe = Make.Cover(canvas);

            ShopController shop = Make.Obj("ShopController").AddComponent<ShopController>();
            Make.Set(shop, "dilogTB", dilogTB);
            Make.Set(shop, "panelChe", panelChe.gameObject);
            Make.Set(shop, "dialogMuaThatBai", thatBai);
            Make.Set(shop, "btnBuyUnLock", btnUnlock);
            Make.Set(shop, "btnBuyHealth", btnHealth);
            Make.Set(shop, "btnBuyHoiSinh", btnHoiSinh);
            Make.Set(shop, "btnBuyPlayer", btnPlayer);
            Make.Set(shop, "txtND", txtND);
            Make.Set(shop, "lSprite", sprites);
            Make.Set(shop, "imgPlayer", imgPlayer);
            // This is the Text that Item stored in the button's ButtonItem, so the controller
            // writes the price where the button already shows it.
            Make.Set(shop, "txtGiaTienPlayer", btnPlayer.GetComponent<ButtonItem>().txtGiaSao);
            Make.Set(shop, "giaTienPlayer", btnPlayer.gameObject);
            Make.Set(shop, "pricePlayer", pricePlayer);
            Make.Set(shop, "txtStartValue", txtStar);
            Make.Set(shop, "txtDiamoValue", txtDiamond);
            Make.Set(shop, "txtHealth", txtHealth);
            Make.Set(shop, "txtHS", txtHS);
            Make.Set(shop, "txtTimeHealth", txtTimeHealth);
        }

        /// <summary>A buy button with its ButtonItem: title, star icon and star price.</summary>
        static Button Item(string name, Transform canvas, float x, string title, string price, Sprite star)
        {
            // Every item sits at y 450, with its title above at 520 and its star and price at 380,
            // 30 units either side of x; for x 700 they land at 670 and 730.
            Button button = Make.Button(name, canvas, x, 450);
            ButtonItem item = button.gameObject.AddComponent<ButtonItem>();
            item.txtTop = Make.Text("TxtTop", button.transform, title, x, 520);
            item.imgSao = Make.Image("Star", button.transform, x - 30, 380, star);
            item.txtGiaSao = Make.Text("TxtGiaSao", button.transform, price, x + 30, 380);
            return button;
        }
    }
}
