/*
 * Wraps a drop-down list whose entries come from a Hashtable of id-to-text pairs and keeps an Id
 * property in step with the chosen entry. SetHashTableData fills the list in sorted key order,
 * prefixing each text with its key in brackets when TextType is 0. Choosing an entry copies its ID
 * into Id, and assigning Id looks the key up in the table and writes the matching text to the
 * combo box. The lookup builds the text the same way as the fill, so TextType should be set before
 * data is loaded and left unchanged afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

namespace PubVIP
{
    public partial class UCCombList : UserControl
    {
        #region 字段申明

        private string id;
        /// <summary>
        /// Shared by SetHashTableData and SetValueById; the HashTableData setter replaces it
        /// without rebuilding the list items, so only SetHashTableData refreshes what the user
        /// sees.
        /// </summary>
        private Hashtable hashTableData;
        //设置是否显示 ID
        //0 :显示    1 :不显示
        private int textType = 0;
        private CombListFlag _combFlag = CombListFlag.CombFun;
        #endregion


        public UCCombList()
        {
            InitializeComponent();
        }
        #region 公用属性申明

        /// <summary>
        /// 属性：Value
        /// 当前组合框中显示的值
        /// </summary>
        [Category("Contoso")]
        public string Value
        {
            get
            {
                return this.cbbList.Text;
            }
            set
            {
                this.cbbList.Text = value;
            }
        }

        /// <summary>
        /// 属性：Id
        /// 当前组合框中显示的值的Id
        /// </summary>
        [Category("Contoso")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                // Looking up the text right after storing the id keeps Value in step with Id; when
                // no key matches or no table is set, the displayed text stays as it was.
                this.SetValueById();
            }
        }

        /// <summary>
        /// 属性：Style
        /// </summary>
        [Category("Contoso")]
        public ComboBoxStyle Style
        {
            get
            {
                return this.cbbList.DropDownStyle;
            }
            set
            {
                this.cbbList.DropDownStyle = value;
            }
        }
        /// <summary>
        /// 属性：CtlWidth
        /// </summary>
        [Category("Contoso")]
        public int CtlWidth
        {
            get
            {
                return this.cbbList.Width;
            }
            set
            {
                this.cbbList.Width = value;
            }
        }
        /// <summary>
        /// 属性：HashTableData
        /// </summary>
        [Category("Contoso")]
        public Hashtable HashTableData
        {
            get
            {
                return this.hashTableData;
            }
            set
            {
                this.hashTableData = value;
            }
        }

        /// <summary>
        /// 属性：ComboBoxObject
        /// </summary>
        [Category("Contoso")]
        public ComboBox ComboBoxObject
        {
            get
            {
                return this.cbbList;
            }
            set
            {
                this.cbbList = value;
            }
        }
        /// <summary>
        /// 属性：TextType
        /// </summary> 
        [Category("Contoso")]
        public int TextType
        {
            get
            {
                return this.textType;
            }
            set
            {
                this.textType = value;
            }
        }
        /// <summary>
        /// 属性：isEnable
        /// </summary>
        [Category("Contoso")]
        public bool isEnable
        {
            get
            {
                return this.cbbList.Enabled;
            }
            set
            {
                this.cbbList.Enabled = value;
            }
        }
        /// <summary>
        /// 属性：CombFlag
        /// </summary>
        [Category("Contoso")]
        public CombListFlag CombFlag
        {
            get
            {
                return this._combFlag;
            }
            set
            {
                this._combFlag = value;
            }
        }
        #endregion
        #region 公用方法
        /// <summary>
        /// 方法：SetHashTableData(Hashtable hashData)
        /// 功能：用来设置控件显示的内容
        /// 参数：Hashtable hashData
        /// 返回：无
        /// </summary>
        public void SetHashTableData(Hashtable hashData)
        {
            this.hashTableData = hashData;

            // A null table is stored and nothing else happens; an empty table also leaves the
            // current items in place, because the clear runs only when there is at least one key.
            if (this.hashTableData == null)
            {
                return;
            }

            if (this.hashTableData.Count > 0)
            {
                this.cbbList.Items.Clear();

                // Keys are copied and sorted so the list order does not depend on hash order; the
                // loop casts each key to string, so a non-string key throws InvalidCastException.
                System.Collections.ArrayList al = new ArrayList(hashData.Keys);
                al.Sort();

                foreach (string key in al)
                {
                    ListItem li;
                    if (this.textType == 0)
                    {
                        // With TextType 0, a key "7" and value "Red" give the display text
                        // "[7]Red", the same form SetValueById builds for its lookup.
                        li = new ListItem(key, "[" + key + "]" + this.hashTableData[key].ToString());
                    }
                    else
                    {
                        li = new ListItem(key, this.hashTableData[key].ToString());
                    }
                    cbbList.Items.Add(li);
                }
            }
        }
        #endregion
        #region  私有方法
        /// <summary>
        /// 方法：SetValueById()
        /// 功能：用来设置当前显示的Value
        /// 参数：无
        /// 返回：无
        /// </summary>
        private void SetValueById()
        {
            if (this.hashTableData == null)
            {
                return;
            }
            // Compares each key with Id by string equality and stops at the first match, leaving
            // Value untouched when none matches.
            foreach (string id in this.hashTableData.Keys)
            {
                if (id == this.Id)
                {
                    if (this.textType == 0)
                    {
                        // Assigning Value sets the combo box Text, so this text must be built
                        // exactly as SetHashTableData built it for the matching entry to show.
                        this.Value = "[" + id + "]" + this.hashTableData[id].ToString();
                    }
                    else
                    {
                        this.Value = this.hashTableData[id].ToString();
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// 判断当前控件是否处在设计模式下，无论是主窗体，还是该控件是包含在一个组件里；
        /// 若是，则返回值为真，若不是则返回值为假；
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <returns></returns>
        private bool IsDesignMode(Control ctrl)
        {
            // Climbs Parent links until a control with no parent is reached, then returns this
            // control's own DesignMode value.
            bool retBool = false;
            if (ctrl.Parent == null)
            {
                retBool = DesignMode;
            }
            else
            {
                retBool = IsDesignMode(ctrl.Parent);
            }
            return retBool;
        }
        #endregion
        private void cbbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = this.cbbList.Text;
            // The cast expects every item to be a ListItem added by SetHashTableData; the null
            // check covers a cleared selection, when SelectedItem is null and Id is left
            // unchanged.
            ListItem li = (ListItem)this.cbbList.SelectedItem;
            if (cbbList.SelectedItem != null)
            {
                this.Id = li.ID;
            }
        }
        private void UCCombList_Load(object sender, EventArgs e)
        {
        }
    }
}
