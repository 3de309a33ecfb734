/*
 * Subclasses TableLayoutPanel to switch on painting styles that cut flicker when the panel
 * repaints. Both constructors set the same three styles after InitializeComponent, which only
 * creates a component container that Dispose releases.
 */
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 更改TableLayoutPanel在重画时的闪烁问题，设置双缓冲等绘制样式
    /// </summary>
   public  class TableLayoutPanelEx:System.Windows.Forms.TableLayoutPanel
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public TableLayoutPanelEx()
        {
            InitializeComponent();
            // ResizeRedraw repaints the whole surface on resize, AllPaintingInWmPaint skips the
            // separate background erase, and OptimizedDoubleBuffer draws off-screen first, so a
            // half-drawn panel is never shown.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Adding the panel to the given container lets the container dispose it with its other
        /// components; a null container throws before any style is set.
        /// </summary>
        public TableLayoutPanelEx(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

      
        #endregion
    }
}
