/*
 * Item record entity made of pass-through properties: codes, names, unit, size, class, brand and
 * supplier as strings, and four prices as decimals. It derives from BaseEntity and is marked
 * Serializable, and Clone gives a shallow copy.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 商品档案
    /// </summary>
    [Serializable]
    public class t_bd_item_info : BaseEntity, ICloneable
    {
        private string _item_no;
        /// <summary>
        /// Every property only stores and returns its backing field with no checks; string members
        /// stay null until assigned.
        /// </summary>
        public string item_no
        {
            get { return _item_no; }
            set { _item_no = value; }
        }

        private string _item_subno;
        public string item_subno
        {
            get { return _item_subno; }
            set { _item_subno = value; }
        }

        private string _item_name;
        public string item_name
        {
            get { return _item_name; }
            set { _item_name = value; }
        }

        private string _unit_no;
        public string unit_no
        {
            get { return _unit_no; }
            set { _unit_no = value; }
        }

        private string _item_size;
        public string item_size
        {
            get { return _item_size; }
            set { _item_size = value; }
        }

        private string _item_clsno;
        public string item_clsno
        {
            get { return _item_clsno; }
            set { _item_clsno = value; }
        }

        private string _item_clsname;
        public string item_clsname
        {
            get { return _item_clsname; }
            set { _item_clsname = value; }
        }

        private string _item_brand;
        public string item_brand
        {
            get { return _item_brand; }
            set { _item_brand = value; }
        }

        private string _brand_name;
        public string brand_name
        {
            get { return _brand_name; }
            set { _brand_name = value; }
        }

        private string _sup_no;
        public string sup_no
        {
            get { return _sup_no; }
            set { _sup_no = value; }
        }

        /// <summary>
        /// The four price members are non-nullable decimals, so an unset price reads as 0 rather
        /// than as missing, and nothing here relates one price to another.
        /// </summary>
        private decimal _price;
        public decimal price
        {
            get { return _price; }
            set { _price = value; }
        }

        private decimal _sale_price;
        public decimal sale_price
        {
            get { return _sale_price; }
            set { _sale_price = value; }
        }

        private decimal _vip_price;
        public decimal vip_price
        {
            get { return _vip_price; }
            set { _vip_price = value; }
        }

        private decimal _base_price;
        public decimal base_price
        {
            get { return _base_price; }
            set { _base_price = value; }
        }


        /// <summary>
        /// MemberwiseClone copies every field, including any declared in BaseEntity; assigning
        /// members on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
