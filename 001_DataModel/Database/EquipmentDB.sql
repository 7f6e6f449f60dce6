-- Schema of the kiosk's SQLite database (EF6 on SQLite creates no tables).
-- The data model runs it when Database/EquipmentDB.sqlite is missing.
CREATE TABLE IF NOT EXISTS "Advertisements" (
    "Id" INTEGER NOT NULL PRIMARY KEY,
    "AdvertisementType" INTEGER NOT NULL,
    "Title" TEXT,
    "Description" TEXT,
    "StartDate" DATETIME,
    "EndDate" DATETIME,
    "ScreenSaver" BIT NOT NULL,
    "HomeScreen" BIT NOT NULL,
    "FullScreen" BIT NOT NULL,
    "ShowTitle" BIT NOT NULL,
    "ProductId" INTEGER,
    "DataFileGuid" TEXT,
    "LastUpdatedUtc" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Balances" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Hash" TEXT,
    "AccountId" TEXT,
    "Amount" DECIMAL NOT NULL,
    "Attributes" TEXT,
    "Created" DATETIME NOT NULL,
    "LastUpdated" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Bills" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Denomination" INTEGER NOT NULL,
    "AcceptedDate" DATETIME NOT NULL,
    "CollectionDate" DATETIME,
    "ProcessedDate" DATETIME
);
CREATE TABLE IF NOT EXISTS "DataFiles" (
    "Id" TEXT NOT NULL PRIMARY KEY,
    "Data" BLOB,
    "Created" DATETIME NOT NULL,
    "LastAccessed" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Displayograms" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Days" TEXT,
    "Default" BIT NOT NULL,
    "StartTime" TEXT,
    "EndTime" TEXT
);
CREATE TABLE IF NOT EXISTS "DisplayogramSelections" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "DisplayogramId" INTEGER NOT NULL,
    "AlternateName" TEXT,
    "Position" INTEGER NOT NULL,
    "ProductCode" TEXT,
    "Row" INTEGER NOT NULL
);
CREATE TABLE IF NOT EXISTS "Fingerprints" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "AccountId" TEXT,
    "FmdData" TEXT,
    "TokenData" TEXT,
    "Created" DATETIME NOT NULL,
    "LastAccessed" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Languages" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Code" TEXT,
    "Key" TEXT,
    "Value" TEXT
);
CREATE TABLE IF NOT EXISTS "Messages" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "MessageType" INTEGER NOT NULL,
    "MessageTime" DATETIME NOT NULL,
    "Recipient" TEXT,
    "Subject" TEXT,
    "Body" TEXT,
    "Sale" TEXT,
    "Attachments" TEXT,
    "ProcessedDate" DATETIME
);
CREATE TABLE IF NOT EXISTS "PlanogramSlots" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "SlotNum" INTEGER NOT NULL,
    "Active" BIT NOT NULL,
    "Par" INTEGER NOT NULL,
    "ProductCode" TEXT,
    "FillDate" DATETIME NOT NULL,
    "Created" DATETIME NOT NULL,
    "LastUpdated" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "ProductImages" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ProductCode" TEXT,
    "MimeType" TEXT,
    "DataFileId" TEXT,
    "ImageType" TEXT,
    "LastUpdated" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Products" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Code" TEXT,
    "Cost" DECIMAL NOT NULL,
    "Name" TEXT,
    "Price" DECIMAL NOT NULL,
    "TaxID1" TEXT,
    "TaxName1" TEXT,
    "Tax1" DECIMAL NOT NULL,
    "TaxRate1" DECIMAL NOT NULL,
    "TaxID2" TEXT,
    "TaxName2" TEXT,
    "Tax2" DECIMAL NOT NULL,
    "TaxRate2" DECIMAL NOT NULL,
    "TaxID3" TEXT,
    "TaxName3" TEXT,
    "Tax3" DECIMAL NOT NULL,
    "TaxRate3" DECIMAL NOT NULL,
    "TaxID4" TEXT,
    "TaxName4" TEXT,
    "Tax4" DECIMAL NOT NULL,
    "TaxRate4" DECIMAL NOT NULL,
    "Deposit" DECIMAL NOT NULL,
    "Fee" DECIMAL NOT NULL,
    "Discount" DECIMAL NOT NULL,
    "Area" TEXT,
    "Barcodes" TEXT,
    "HotButton" TEXT,
    "TempLock" BIT NOT NULL,
    "CategoryCode" TEXT,
    "Category" TEXT
);
CREATE TABLE IF NOT EXISTS "PromotionProducts" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "PromotionId" INTEGER NOT NULL,
    "ProductCode" TEXT,
    "Adjust" BIT NOT NULL
);
CREATE TABLE IF NOT EXISTS "Promotions" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "PromotionCode" INTEGER NOT NULL,
    "PromotionTypeId" INTEGER NOT NULL,
    "Title" TEXT,
    "Adjustment" DECIMAL,
    "Days" TEXT,
    "StartTime" TEXT,
    "EndTime" TEXT,
    "StartDate" DATETIME,
    "EndDate" DATETIME,
    "LastUpdated" DATETIME NOT NULL,
    "Categories" TEXT
);
CREATE TABLE IF NOT EXISTS "Reloads" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "TransactionId" TEXT,
    "TransactionDate" DATETIME NOT NULL,
    "ReloadAmount" DECIMAL NOT NULL,
    "PaymentTypeId" INTEGER NOT NULL,
    "PaymentTransactionId" TEXT,
    "ProcessedDate" DATETIME
);
CREATE TABLE IF NOT EXISTS "Sales" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "TransactionId" TEXT,
    "TransactionDate" DATETIME NOT NULL,
    "TaxTotal" DECIMAL NOT NULL,
    "DiscountTotal" DECIMAL NOT NULL,
    "FeeTotal" DECIMAL NOT NULL,
    "DepositTotal" DECIMAL NOT NULL,
    "ProductTotal" DECIMAL NOT NULL,
    "GrandTotal" DECIMAL NOT NULL,
    "TieredPricing" BIT NOT NULL,
    "PaymentTypeId" INTEGER NOT NULL,
    "ProcessedDate" DATETIME,
    "BadgeNum" TEXT
);
CREATE TABLE IF NOT EXISTS "SaleItems" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "SaleId" INTEGER NOT NULL,
    "ProductCode" TEXT,
    "ProductName" TEXT,
    "Quantity" INTEGER NOT NULL,
    "Price" DECIMAL NOT NULL,
    "Cost" DECIMAL NOT NULL,
    "Tax1" DECIMAL NOT NULL,
    "TaxRate1" DECIMAL NOT NULL,
    "TaxId1" TEXT,
    "TaxName1" TEXT,
    "Tax2" DECIMAL NOT NULL,
    "TaxRate2" DECIMAL NOT NULL,
    "TaxId2" TEXT,
    "TaxName2" TEXT,
    "Tax3" DECIMAL NOT NULL,
    "TaxRate3" DECIMAL NOT NULL,
    "TaxId3" TEXT,
    "TaxName3" TEXT,
    "Tax4" DECIMAL NOT NULL,
    "TaxRate4" DECIMAL NOT NULL,
    "TaxId4" TEXT,
    "TaxName4" TEXT,
    "Fee" DECIMAL NOT NULL,
    "Deposit" DECIMAL NOT NULL,
    "Discount" DECIMAL NOT NULL,
    "ScannedBarcode" TEXT,
    "PromotionId" INTEGER NOT NULL
);
CREATE TABLE IF NOT EXISTS "Settings" (
    "Name" TEXT NOT NULL PRIMARY KEY,
    "Value" TEXT,
    "LocalOnly" BIT NOT NULL,
    "LastModified" DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS "Stats" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Key" TEXT,
    "Value" TEXT
);
CREATE TABLE IF NOT EXISTS "Transactions" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "TransactionId" TEXT,
    "TransactionId2" TEXT,
    "TransactionDate" DATETIME NOT NULL,
    "TransactionType" TEXT,
    "TransactionMethod" TEXT,
    "CardSwipeData" TEXT,
    "TransactionData" TEXT,
    "TransactionResult" TEXT,
    "SaleData" TEXT,
    "StoredValueInfo" TEXT,
    "ReloadAmount" DECIMAL NOT NULL,
    "Barcode" TEXT,
    "Token" TEXT,
    "ReloadTransactionId" INTEGER NOT NULL,
    "NumberOfAttempts" INTEGER NOT NULL,
    "Offline" BIT NOT NULL,
    "InsufficientFunds" BIT NOT NULL,
    "LastAttempt" DATETIME NOT NULL,
    "Status" TEXT
);
