/*
 * Builds and saves the kiosk's planogram view models by pairing slots read with
 * `GetPlanogramSlots(true)` (current) against slots read with `false` (pending), matched on slot
 * number. `GetPendingSelections` joins the two sets and passes each pair through `CreateCompare`,
 * which resolves products, thumbnails, prices and `Visibility` flags for both sides.
 * `SavePlanogramChanges` writes the pending side into current slots and then deletes every pending
 * row. `ImportPlanogram` fills the pending set from DTOs, and `GetSelections` builds current-only
 * view models ordered by row. Most methods log exceptions and return null, an empty list, a
 * partial list or false instead of throwing.
 */
using DataModel;
using DataModel.Repositories;
using NLog;
using Service.Language;
using Service.Middleware;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using System.Windows.Media.Imaging;

namespace Ui.Kiosk
{
    public static class PlanogramExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns one compare view model per slot number found in either set, or null if anything
        /// throws. Returns an empty list when both sets are empty.
        /// </summary>
        public static List<SelectionViewModel> GetPendingSelections(ILanguageService languageService, IEquipmentRepository equipmentRepository)
        {
            var list = new List<SelectionViewModel>();

            try
            {
                var planogramSlots = equipmentRepository.GetPlanogramSlots(true);
                var pendingPlanogramSlots = equipmentRepository.GetPlanogramSlots(false);

                // Left outer join from current to pending. Every current slot yields a row, with
                // `result` null when no pending slot shares its number. Several pending slots with
                // one number yield several rows.
                var viewModelList = planogramSlots.GroupJoin(pendingPlanogramSlots, x => x.SlotNum, x => x.SlotNum, (x, y) => new { x, y })
                    .SelectMany(z => z.y.DefaultIfEmpty(), (x, result) => new { x, result })
                    .OrderBy(z => z.x.x.SlotNum)
                    .Select(v =>
                    {
                        return new SelectionViewModel(languageService, equipmentRepository)
                        {
                            CurrentSelection = v.x.x,
                            PendingSelection = v.result
                        };
                    })
                    .ToList();

                // Reverse left join from pending to current, used only to find pending slots that
                // have no current slot at their number.
                var listTwo = pendingPlanogramSlots.GroupJoin(planogramSlots, x => x.SlotNum, x => x.SlotNum, (x, y) => new { x, y })
                    .SelectMany(z => z.y.DefaultIfEmpty(), (x, result) => new { x, result })
                    .OrderBy(z => z.x.x.SlotNum)
                    .Select(v =>
                    {
                        return new SelectionViewModel(languageService, equipmentRepository)
                        {
                            CurrentSelection = v.result,
                            PendingSelection = v.x.x
                        };
                    })
                    .ToList();

                // Only pending-only rows are appended, so slots present in both sets are not
                // duplicated. They go after the sorted current-based rows, so the whole list is
                // not in one slot order: current 1 and 3 with pending-only 2 gives 1, 3, 2.
                foreach (var item in listTwo.Where(x => x.CurrentSelection == null))
                {
                    viewModelList.Add(item);
                }

                // Each row reaching here has at least one non-null side, which `CreateCompare`
                // requires for its slot number.
                if (viewModelList.Any())
                {
                    foreach (var item in viewModelList)
                    {
                        list.Add(item.CreateCompare(languageService, equipmentRepository));
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to get pending POG selections");

                return null;
            }
        }

        /// <summary>
        /// Builds a display-ready copy of a current/pending pair, with labels, prices, thumbnails
        /// and visibility flags for each side; returns null for a null item. At least one of the
        /// two selections must be set, because the slot number is read from whichever side exists.
        /// </summary>
        public static SelectionViewModel CreateCompare(this SelectionViewModel item, ILanguageService languageService, IEquipmentRepository equipmentRepository)
        {
            if (item != null)
            {
                var slotNum = item.CurrentSelection == null ? item.PendingSelection.SlotNum : item.CurrentSelection.SlotNum;

                var currentProductImage = item.CurrentSelection?.GetSelectionImage(ImageTypes.Thumbnail.ToString(), equipmentRepository);

                var pendingProductImage = item.PendingSelection?.GetSelectionImage(ImageTypes.Thumbnail.ToString(), equipmentRepository);

                // Takes the first product whose `Code` matches, scanning the full product list
                // returned by `GetProducts()`, once per side.
                var currentProduct = item.CurrentSelection?.ProductCode == null ? null
                    : equipmentRepository.GetProducts().Where(x => x.Code == item.CurrentSelection.ProductCode).FirstOrDefault();

                var pendingProduct = item.PendingSelection?.ProductCode == null ? null
                    : equipmentRepository.GetProducts().Where(x => x.Code == item.PendingSelection.ProductCode).FirstOrDefault();

                var currentProductSource = currentProductImage != null ? currentProductImage.GetProductImageSource(currentProductImage.DataFile.Data) : null;
                var pendingProductSource = pendingProductImage != null ? pendingProductImage.GetProductImageSource(pendingProductImage.DataFile.Data) : null;

                // A missing product shows as a price of 0 rather than a blank label.
                var currentPrice = currentProduct == null ? 0M : currentProduct.Price;
                var pendingPrice = pendingProduct == null ? 0M : pendingProduct.Price;

                var itemSelection = new SelectionViewModel(languageService, equipmentRepository)
                {
                    CurrentSelection = item.CurrentSelection,
                    CurrentSelectionID = string.Format(languageService.GetValue("POG_SELECTION_LABEL"), slotNum),
                    CurrentSelectionPrice = string.Format(languageService.GetValue("POG_PRICE_LABEL"), currentPrice),
                    CurrentProduct = currentProduct,
                    CurrentProductImage = currentProductSource,
                    CurrentImageAvailable = (currentProductSource == null ? Visibility.Collapsed : Visibility.Visible),
                    DisplayCurrentProductName = (currentProductSource == null && item.CurrentSelection != null ? Visibility.Visible : Visibility.Collapsed),
                    PendingSelection = item.PendingSelection,
                    PendingSelectionID = string.Format(languageService.GetValue("POG_SELECTION_LABEL"), slotNum),
                    PendingSelectionPrice = string.Format(languageService.GetValue("POG_PRICE_LABEL"), pendingPrice),
                    PendingProduct = pendingProduct,
                    PendingProductImage = pendingProductSource,
                    PendingImageAvailable = (pendingProductSource == null ? Visibility.Collapsed : Visibility.Visible),
                    DisplayPendingProductName = (pendingProductSource == null && item.PendingSelection != null ? Visibility.Visible : Visibility.Collapsed)
                };

                // With no pending slot there is nothing to review, so the pair starts out
                // accepted.
                if (item.PendingSelection == null)
                {
                    itemSelection.Accepted = true;
                }

                return itemSelection;
            }

            return null;
        }

        /// <summary>
        /// Applies each pair's pending values to storage, then deletes all pending rows. An
        /// exception is logged and swallowed, and upserts done before it stay in place.
        /// </summary>
        public static void SavePlanogramChanges(this List<SelectionViewModel> modifiedSelections, IEquipmentRepository equipmentRepository)
        {

            try
            {
                foreach (var item in modifiedSelections)
                {
                    // The current slot is re-read by number with a null second argument, and that
                    // stored row is updated rather than the view model's copy.
                    var newPlanogram = item.CurrentSelection == null ? null :
                        equipmentRepository.GetPlanogramSlot(item.CurrentSelection.SlotNum, null);

                    if (newPlanogram != null)
                    {
                        newPlanogram.Active = true;
                        newPlanogram.LastUpdated = DateTime.UtcNow;

                        // Without a pending side the slot is only marked active and touched;
                        // product, par and fill date stay as they were.
                        if (item.PendingSelection != null)
                        {
                            newPlanogram.ProductCode = item.PendingSelection.ProductCode;
                            newPlanogram.Par = item.PendingSelection.Par;
                            newPlanogram.FillDate = DateTime.UtcNow;
                        }

                        equipmentRepository.UpsertPlanogramSlot(newPlanogram);
                    }
                    else
                    {
                        // A pair with no stored current slot becomes a new active slot built from
                        // the pending values. A pair with neither side writes nothing.
                        if (item.PendingSelection != null)
                        {
                            equipmentRepository.UpsertPlanogramSlot(new PlanogramSlot()
                            {
                                Active = true,
                                Created = DateTime.UtcNow,
                                LastUpdated = DateTime.UtcNow,
                                ProductCode = item.PendingSelection.ProductCode,
                                SlotNum = item.PendingSelection.SlotNum,
                                Par = item.PendingSelection.Par,
                                FillDate = DateTime.UtcNow
                            });
                        }
                    }
                }

                // Once every row is saved, active slots are looked up before the pending rows are
                // deleted, because a pending row with an empty product code means the active slot
                // at that number is cleared as well.
                var itemsToRemoveActiveJoin = new List<PlanogramSlot>();

                // Every slot read with `false` is deleted here, not only the ones touched in the
                // loop above.
                var itemsToRemove = equipmentRepository.GetPlanogramSlots(false);

                foreach (var it in itemsToRemove.Where(x => string.IsNullOrEmpty(x.ProductCode)))
                {
                    var activeItem = equipmentRepository.GetPlanogramSlot(it.SlotNum, true);

                    if (activeItem != null)
                    {
                        itemsToRemoveActiveJoin.Add(activeItem);
                    }
                }

                if (itemsToRemove.Any())
                {
                    equipmentRepository.RemovePlanogramSlots(itemsToRemove);
                }

                if (itemsToRemoveActiveJoin.Any())
                {
                    equipmentRepository.RemovePlanogramSlots(itemsToRemoveActiveJoin);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to update planogram slots");
            }
        }

        /// <summary>
        /// Looks up the product image of the given type for the selection's product code, taking
        /// the first match. Returns null for a null selection, when nothing matches, or on a logged
        /// exception.
        /// </summary>
        private static ProductImage GetSelectionImage(this PlanogramSlot selection, string imageType, IEquipmentRepository equipmentRepository)
        {
            if (selection != null)
                try
                {
                    return equipmentRepository.GetProductImages().Where(x => x.ImageType == imageType && x.ProductCode == selection.ProductCode).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"An exception was thrown while attempting to load the product image for product code: {selection.ProductCode}");

                    return null;
                }

            return null;
        }

        /// <summary>
        /// Decodes raw image bytes into a frozen WPF bitmap. `productImage` is used only for the
        /// null check and the log message, and the pixels come from `bytes`.
        /// </summary>
        private static ImageSource GetProductImageSource(this ProductImage productImage, byte[] bytes)
        {
            if (productImage != null)
            {
                try
                {
                    using (var stream = new System.IO.MemoryStream(bytes))
                    {
                        var imageSource = new BitmapImage();
                        imageSource.BeginInit();
                        imageSource.StreamSource = stream;
                        // `OnLoad` makes `EndInit` read the whole stream at once, so the bitmap
                        // stays valid after the `using` block disposes the `MemoryStream`.
                        imageSource.CacheOption = BitmapCacheOption.OnLoad;
                        imageSource.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                        imageSource.EndInit();
                        // Freezing makes the bitmap read-only, so it can be used from threads
                        // other than the one that created it.
                        imageSource.Freeze();

                        return imageSource;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"An exception was thrown while attempting to load the thumbnail image for Product Code: {productImage.ProductCode}");

                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds current-only view models for the given slots. If an exception occurs partway, the
        /// models built so far are still returned; a null input list is logged and yields an empty
        /// list.
        /// </summary>
        public static List<SelectionViewModel> GetSelections(List<PlanogramSlot> planogramSlots, ILanguageService languageService, IEquipmentRepository equipmentRepository)
        {
            var selections = new List<SelectionViewModel>();

            try
            {
                if (planogramSlots.Any())
                {
                    // Sorts by row first, then slot number: slots 12, 3, 25, 10 fall in rows 1, 0,
                    // 2, 1 and come out as 3, 10, 12, 25.
                    foreach (var item in planogramSlots.OrderBy(x => GetRow(x.SlotNum)).ThenBy(x => x.SlotNum))
                    {
                        var product = GetProductFromCode(item.ProductCode, equipmentRepository);
                        var productImageRecord = ProductImageExtension.GetProductImage(item.ProductCode, ImageTypes.Thumbnail.ToString(), equipmentRepository);
                        var source = ProductImageExtension.GetProductImageSource(productImageRecord, equipmentRepository);

                        var s = new SelectionViewModel(languageService, equipmentRepository)
                        {
                            CurrentSelection = item,
                            CurrentSelectionID = string.Format(languageService.GetValue("POG_SELECTION_LABEL"), item.SlotNum),
                            CurrentSelectionPrice = string.Format(languageService.GetValue("POG_PRICE_LABEL"), product?.Price),
                            CurrentProduct = product,
                            CurrentProductImage = source,
                            CurrentImageAvailable = (source == null ? Visibility.Collapsed : Visibility.Visible),
                            DisplayCurrentProductName = (source == null ? Visibility.Visible : Visibility.Collapsed)
                        };

                        selections.Add(s);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to load current selections for planogram");
            }

            return selections;
        }

        /// <summary>
        /// Returns the repository's product for the code, or null after logging if the lookup
        /// throws.
        /// </summary>
        public static Product GetProductFromCode(string code, IEquipmentRepository equipmentRepository)
        {
            Product product = null;

            try
            {
                product = equipmentRepository.GetProduct(code);
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"An exception was thrown while attempting to get a product from product code: {code}");
            }

            return product;
        }

        /// <summary>
        /// Writes each DTO into the slot read with `false` at its slot number, creating an inactive
        /// slot when none exists. Returns true when the loop finishes, even if some DTOs were
        /// skipped, and false only after a logged exception.
        /// </summary>
        public static bool ImportPlanogram(List<PlanogramSlotDTO> planogramSlotDTOs, IEquipmentRepository equipmentRepository)
        {
            var import = false;

            try
            {
                foreach (var item in planogramSlotDTOs)
                {
                    var selection = equipmentRepository.GetPlanogramSlot(item.SlotNum, false);

                    var product = equipmentRepository.GetProduct(item.ProductCode);

                    if (product != null)
                    {
                        // A new slot takes the DTO's par, but an existing slot below gets only a
                        // new product code and timestamp and keeps its par.
                        if (selection == null)
                        {
                            selection = new PlanogramSlot
                            {
                                Active = false,
                                Created = DateTime.UtcNow,
                                LastUpdated = DateTime.UtcNow,
                                SlotNum = item.SlotNum,
                                Par = item.Par,
                                ProductCode = product.Code
                            };

                            equipmentRepository.UpsertPlanogramSlot(selection);
                        }
                        else
                        {
                            selection.LastUpdated = DateTime.UtcNow;
                            selection.ProductCode = product.Code;

                            equipmentRepository.UpsertPlanogramSlot(selection);
                        }
                    }
                    else
                    {
                        // A DTO whose product code matches no product is logged and skipped; it
                        // does not stop the import.
                        logger.Error($"Unmatched planogram product ID:{item.ProductCode} Slot:{item.SlotNum}, ignoring");
                    }
                }

                import = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }

            return import;
        }

        /// <summary>
        /// Tens digit of the slot number: 47 gives (47 − 7) / 10 = 4, and 5 gives row 0.
        /// </summary>
        public static int GetRow(int slotNum)
        {
            return (slotNum - (slotNum % 10)) / 10;
        }

        /// <summary>
        /// Returns the distinct rows of the slots in ascending order, using the same formula as
        /// `GetRow`: slots 11, 15 and 23 give rows 1 and 2. An exception is logged and gives an
        /// empty list.
        /// </summary>
        public static List<int> GetRows(List<PlanogramSlot> selections)
        {
            var list = new List<int>();

            try
            {
                list = selections.Select(x => (x.SlotNum - (x.SlotNum % 10)) / 10).Distinct().OrderBy(x => x).ToList();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to get all possible POG rows from the DB");
            }

            return list;
        }
    }
}
