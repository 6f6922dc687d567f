/*
 * Holds one timestamped sample of four double values, exposed through get/set properties that
 * store whatever they are given without checks.
 */
using System;

namespace TorreVio
{
    public class GraphItem
    {
        private System.DateTime utc;
        private double value1;
        private double value2;
        private double value3;
        private double value4;

        /// <summary>
        /// A new item is stamped with the current UTC time and starts with all four values at zero.
        /// </summary>
        public GraphItem()
        {
            utc = System.DateTime.UtcNow;
            value1 = 0;
            value2 = 0;
            value3 = 0;
            value4= 0;
        }

        /// <summary>
        /// The setter does not convert the DateTime kind, so a local time assigned here stays
        /// local.
        /// </summary>
        public System.DateTime UTC
        {
            get { return utc; }
            set { this.utc = value; }
        }

        public double Value1
        {
            get { return value1; }
            set { this.value1 = value; }
        }

        public double Value2
        {
            get { return value2; }
            set { this.value2 = value; }
        }

        public double Value3
        {
            get { return value3; }
            set { this.value3 = value; }
        }

        public double Value4
        {
            get { return value4; }
            set { this.value4 = value; }
        }

    }
}
