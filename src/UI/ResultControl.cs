/*
 * Shows the outcome of installing one product as a row with a tick or cross image, the product
 * name and a success or failure message. A caller sets Product and then calls SetData. A main
 * product gets a larger name, and every other product gets a smaller name and an indent.
 */
using System.Drawing;

using System.Windows.Forms;

using TeldeVik.Objects;

namespace TeldeVik.UI
{
  public class ResultControl : UserControl
  {
    #region Member Variables

    private Product m_product = null;

    private System.ComponentModel.IContainer components = null;
    private PictureBox pbYes;
    private Label lblName;
    private Label lblDesc;

    #endregion


    #region Constructor

    public ResultControl()
    {
      InitializeComponent();
    }

    #endregion


    #region Properties

    public Product Product
    {
      get { return m_product; }
      set { m_product = value; }
    }

    #endregion


    #region Protected Methods

    /// <summary>
    /// Draws the same gray to light-gray separator as ProductControl, 5 pixels above the bottom
    /// edge.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      int width = this.Width;
      int height = this.Height - 5;

      using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(width, 0), Color.Gray, Color.LightGray))
      using (Pen pen = new Pen(brush))
      {
        e.Graphics.DrawLine(pen, new Point(3, height), new Point(width, height));
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// With no product, the designer defaults stay as they are. A row that is not a main product is
    /// indented by a 30-pixel left margin.
    /// </summary>
    public void SetData()
    {
      if (m_product != null)
      {
        // Success chooses both the image and the message, and the designer's image is replaced in
        // either case.
        if (m_product.Success)
        {
          this.pbYes.Image = Properties.Resources.yes;
          lblDesc.Text = Properties.Resources.IDS_MSG_INSTALL_SUCESS;
        }
        else
        {
          this.pbYes.Image = Properties.Resources.no;
          lblDesc.Text = Properties.Resources.IDS_MSG_INSTALL_FAILED;
        }

        this.lblName.Text = m_product.DisplayName;

        if (m_product.MainProduct)
        {
          lblName.Font = new Font("Calibri", 14.0F, FontStyle.Bold);
        }
        else
        {
          lblName.Font = new Font("Calibri", 12.0F, FontStyle.Bold);
          Margin = new Padding(30, 3, 3, 3);
        }
      }
    }

    #endregion


    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultControl));
      this.pbYes = new PictureBox();
      this.lblName = new Label();
      this.lblDesc = new Label();
      ((System.ComponentModel.ISupportInitialize)(this.pbYes)).BeginInit();
      this.SuspendLayout();
      // 
      // pbYes
      // 
      resources.ApplyResources(this.pbYes, "pbYes");
      this.pbYes.Image = Properties.Resources.yes;
      this.pbYes.Name = "pbYes";
      this.pbYes.TabStop = false;
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // lblDesc
      // 
      resources.ApplyResources(this.lblDesc, "lblDesc");
      this.lblDesc.Name = "lblDesc";
      // 
      // ResultControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.lblDesc);
      this.Controls.Add(this.pbYes);
      this.Controls.Add(this.lblName);
      this.Name = "ResultControl";
      ((System.ComponentModel.ISupportInitialize)(this.pbYes)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
