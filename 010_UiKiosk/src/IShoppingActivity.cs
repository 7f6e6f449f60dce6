/*
 * Declares a session activity for shopping: adding a product with its scanned barcode and slot
 * number, and reporting card-read errors.
 */
using System;
using DataModel;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    public interface IShoppingActivity : ISessionActivity
    {   
        event EventHandler<CardReadErrorTypes> CardReadError;
        void AddItem(Product product, string scannedBarcode, int slotNum); 
        void BarcodeScanner_BarcodeScanned(object sender, string barcode);
    }
}
