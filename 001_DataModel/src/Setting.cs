/*
 * Stores one named setting as a string value, with a local-only flag and last-modified time.
 */
using System;

namespace DataModel
{
    public class Setting
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool LocalOnly { get; set; }
        public DateTime LastModified { get; set; }
    }
}
