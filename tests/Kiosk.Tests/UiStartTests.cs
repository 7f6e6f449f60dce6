/*
 * Seeds one product carrying two barcodes, starts the kiosk at its idle screen, then fires a mock
 * scan; the test passes only if that scan switches focus to shopping and adds one unit of the
 * product, remembering which barcode was read.
 */
using DataModel;
using Service.Device;
using Ui.Kiosk;
using Xunit;

namespace Kiosk.Tests
{
    public class UiStartTests
    {
        /// <summary>
        /// The kiosk as IocContainer.ConfigureServices builds it (KioskGraph): a scan at the idle
        /// screen starts shopping.
        /// </summary>
        [Fact]
        public void IdleScanOfKnownProduct_StartsShopping_AndPutsProductInCart()
        {
            using var kiosk = new KioskGraph();
            kiosk.Repository.UpsertProduct(new Product { Code = "W1", Name = "Water", Price = 1.25M, Category = "Drinks", Barcodes = "0123456789012, 555" });
            kiosk.Start();
            Assert.True(kiosk.Idle.IsFocused);

            // "555" is the second entry in the product's Barcodes list.
            kiosk.Device<MockBarcodeScanner>().ScanBarcode("555");

            Assert.True(kiosk.Session.GetActivity<IShoppingActivity>(false).IsFocused);
            var item = Assert.Single(kiosk.ShoppingCart.GetShoppingCart());
            Assert.Equal("W1", item.Product.Code);
            Assert.Equal(1, item.Quantity);
            Assert.Equal("555", item.ScannedBarcode);
        }
    }
}
