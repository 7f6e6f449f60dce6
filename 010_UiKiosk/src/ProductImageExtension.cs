/*
 * Supplies kiosk product images from the equipment repository and keeps that store in step with
 * imports. GetProductImage finds an image record by product code and image type, and falls back to
 * a built-in placeholder picture. GetProductImageSource turns a record's data file bytes into a
 * WPF bitmap and stamps the file's last access time. ImportProductImages reconciles the stored
 * images with an incoming list and swaps in data files read from disk, while ImportProductImage
 * upserts one image with its bytes. Each method logs exceptions and returns null or false instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using NLog;

using DataModel;
using DataModel.Repositories;
using Service.Middleware;

namespace Ui.Kiosk
{
    public static class ProductImageExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static ProductImage GetProductImage(string productCode, string imageType, IEquipmentRepository equipmentRepository)
        {
            ProductImage productImage = null;

            try
            {
                var productImages = equipmentRepository.GetProductImages();
                // Loads every stored image and keeps the first one whose type and code both match,
                // using case-sensitive ordinal string equality.
                productImage = productImages.Where(x => x.ImageType == imageType && x.ProductCode == productCode).FirstOrDefault();
                if (productImage == null)
                {
                    // With no match, an in-memory placeholder is built from the embedded
                    // NoImage.png, and one fresh GUID is shared by DataFileId and its DataFile so
                    // the two stay linked.
                    var productImageData = ResourceExtension.ExtractResource("/Images/NoImage.png");
                    var productDataFileId = Guid.NewGuid().ToString();
                    productImage = new ProductImage
                    {
                        ImageType = imageType,
                        MimeType = "image/png",
                        DataFileId = productDataFileId,
                        DataFile = new DataFile
                        {
                            Id = productDataFileId,
                            Data = productImageData
                        },
                        ProductCode = productCode
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves the result null, because productImage is only set by the
                // lookup or by a completed placeholder.
                logger.Error(ex, "An exception was thrown while attempting to load product image for product Code " + productCode);
            }

            return productImage;
        }

        public static ImageSource GetProductImageSource(ProductImage productImage, IEquipmentRepository equipmentRepository)
        {
            ImageSource imageSource = null;
            DataFile dataFile = null;

            if (productImage != null)
            {
                try
                {
                    // The bytes come from the repository's data file, not from
                    // productImage.DataFile, so a record whose id is not found there yields null.
                    dataFile = equipmentRepository.GetDataFile(productImage.DataFileId);
                    if (dataFile != null)
                    {

                        using (var imageStream = new MemoryStream(dataFile.Data))
                        {
                            var bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.StreamSource = imageStream;
                            // OnLoad decodes the whole image during EndInit, which lets the
                            // MemoryStream be disposed when the using block ends; otherwise the
                            // bitmap would later read a closed stream.
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                            bitmapImage.EndInit();

                            imageSource = bitmapImage;

                            // The access time is recorded and the file written back only after a
                            // successful decode.
                            dataFile.LastAccessed = DateTime.Now;
                            equipmentRepository.UpsertDataFile(dataFile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An exception was thrown while attempting to load Product Image from product code " + productImage.ProductCode);
                }
            }

            return imageSource;
        }

        public static bool ImportProductImages(List<ProductImageDTO> productImages, string[] dataFiles, IEquipmentRepository equipmentRepository)
        {
            var result = false;

            try
            {
                // An empty list skips all work yet still reports success.
                if (productImages.Any())
                {
                    // This left outer join keeps the stored images whose ProductCode and ImageType
                    // pair appears nowhere in the import, that is, the images the incoming list no
                    // longer names.
                    var productImagesToDelete = (from pi in equipmentRepository.GetProductImages()
                                                 join pii in productImages.Select(x => new { x.ProductCode, x.ImageType }) on new { pi.ProductCode, pi.ImageType } equals pii into g
                                                 from d in g.DefaultIfEmpty()
                                                 where d == null
                                                 select pi).ToList();
                    // Each obsolete image's data file is removed before the image records
                    // themselves.
                    productImagesToDelete.ForEach(x => equipmentRepository.RemoveDataFile(x.DataFile));
                    equipmentRepository.RemoveProductImages(productImagesToDelete);

                    foreach (var importProduct in productImages)
                    {
                        var dbProductImage = equipmentRepository.GetProductImage(importProduct.ProductCode, importProduct.ImageType.ToString());
                        // Picks the first path that contains the entry's DataFileGuid as a
                        // substring, so the GUID need not be the whole file name.
                        var dataFileName = dataFiles.Where(x => x.Contains(importProduct.DataFileGuid)).FirstOrDefault();
                        if (!string.IsNullOrEmpty(dataFileName))
                        {
                            try
                            {
                                // The replacement gets a new GUID rather than reusing
                                // DataFileGuid.
                                var dataFile = new DataFile
                                {
                                    Id = Guid.NewGuid().ToString(),
                                    Data = File.ReadAllBytes(dataFileName),
                                    LastAccessed = DateTime.Now,
                                    Created = DateTime.Now
                                };
                                equipmentRepository.UpsertDataFile(dataFile);

                                // The old file is looked up and removed only after the new one is
                                // stored, and then the image is pointed at the new id.
                                var oldDataFile = equipmentRepository.GetDataFile(dbProductImage.DataFileId);
                                if (oldDataFile != null)
                                    equipmentRepository.RemoveDataFile(oldDataFile);

                                dbProductImage.DataFileId = dataFile.Id;
                            }
                            catch (Exception ex)
                            {
                                // A failure for one entry is logged and the loop goes on with the
                                // next.
                                logger.Error(ex, "An unhandled exception has occurred");
                            }
                        }
                        else
                        {
                            logger.Warn($"Missing ProductDataFile on middleware server for Product Code {importProduct.ProductCode}");
                        }
                    }
                }
                // Reached even when entries failed or had no file, so only an exception outside
                // the inner try makes the result false.
                result = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }

            return result;
        }

        /// <summary>
        /// The same dataFileId links the image and names its DataFile, and LastUpdated is stamped
        /// in UTC.
        /// </summary>
        public static bool ImportProductImage(string dataFileId, byte[] fileData, string mimeType
            , string productCode, string imageType, IEquipmentRepository equipmentRepository)
        {
            var result = false;

            try
            {
                var productImages = new List<ProductImage>
                {
                    new ProductImage
                    {
                        ImageType = imageType,
                        MimeType = mimeType,
                        DataFileId = dataFileId,
                        DataFile = new DataFile
                        {
                            Id = dataFileId,
                            Data = fileData
                        },
                        LastUpdated = DateTime.UtcNow,
                        ProductCode = productCode
                    }
                };
                equipmentRepository.UpsertProductImages(productImages);
                result = true;

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to import product image for product code " + productCode);
            }

            return result;
        }
    }
}
