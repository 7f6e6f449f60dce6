/*
 * Entity classes for a promotion and the products it covers: the Promotion row carries its pricing
 * rule, adjustment and active days, times and dates, and each PromotionProduct row links one
 * product code back through PromotionId.
 */
using System;
using System.Collections.Generic;

namespace DataModel
{
    /// <summary>
    /// Promotion from the back office (PromotionCode is the server's id) with the products it
    /// applies to.
    /// </summary>
    public class Promotion
    {
        public int Id { get; set; }
        public int PromotionCode { get; set; }
        public PromotionTypes PromotionTypeId { get; set; }
        public string Title { get; set; }
        public decimal? Adjustment { get; set; }
        public string Days { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Categories { get; set; }
        /// <summary>
        /// Virtual so EF6 can load the linked product rows lazily when it creates proxies.
        /// </summary>
        public virtual List<PromotionProduct> PromotionProducts { get; set; }
    }

    public class PromotionProduct
    {
        public int Id { get; set; }
        public int PromotionId { get; set; }
        public string ProductCode { get; set; }
        public bool Adjust { get; set; }
    }
}
