using System;
using System.Collections.Generic;

namespace Service.UdpMessage
{
    /// <summary>
    /// One sale (or cancelled cart) as announced on the local network.
    /// </summary>
    public class SaleData
    {
        public bool Canceled { get; set; }
        public bool AddedProduct { get; set; }
        public bool IsScreenSaverOn { get; set; }
        public DateTime Processed { get; set; }
        public List<ProductData> Products { get; set; }
    }

    public class ProductData
    {
        public int Count { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public string ProductCode { get; set; }
    }
}
