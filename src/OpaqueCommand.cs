/*
 * Covers a control with a single overlay layer and toggles it on and off. Exceptions in both
 * methods are caught and ignored, so a failed show leaves no error for the caller.
 */
using System;
using System.Windows.Forms;

namespace PubVIP
{
    class OpaqueCommand
    {
        //遮屏控件
        MyOpaqueLayer m_OpaqueLayer = null;

        /// <summary>
        /// 显示透明层
        /// </summary>
        public void ShowOpaqueLayer(Control control, int alpha, bool isShowLoadingImage)
        {
            try
            {
                // The layer is built and docked only on the first call. Later calls reuse it
                // inside the first control and ignore the alpha, the image flag and any new
                // control.
                if (m_OpaqueLayer == null)
                {
                    m_OpaqueLayer = new MyOpaqueLayer(alpha, isShowLoadingImage);
                    control.Controls.Add(m_OpaqueLayer);
                    //默认层停靠父体满屏
                    m_OpaqueLayer.Dock = DockStyle.Fill;
                    m_OpaqueLayer.BringToFront();
                }
                m_OpaqueLayer.Enabled = true;
                m_OpaqueLayer.Visible = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 隐藏透明层
        /// </summary>
        public void HideOpaqueLayer()
        {
            try
            {
                if (m_OpaqueLayer != null)
                {
                    m_OpaqueLayer.Visible = false;
                    m_OpaqueLayer.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
