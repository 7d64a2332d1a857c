/*
 * Shows one installable product as a row with its name, description, an install check box, an
 * installed tick, an installed-version label and an uninstall button. A caller sets Product,
 * optionally ParentProduct, then calls SetData, which fills the text and lets
 * SetupInstalledVersion choose each control's state from the product's kind and InstalledVersion.
 * Install and GetData then read the choice back, and a child row follows its parent. The uninstall
 * button removes the product and re-runs the state selection with a fresh query.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TeldeVik.Utilities;
using TeldeVik.Objects;

namespace TeldeVik.UI
{
  public class ProductControl : UserControl
  {
    #region Member Variables

    /// <summary>
    /// SetData, GetData and the uninstall handler dereference this without a null check, so it must
    /// be set first.
    /// </summary>
    private Product m_product = null;

    private System.ComponentModel.IContainer components = null;
    private CheckBox chkInstall;
    private Label lblName;
    private Label lblDesc;
    private Label lblInstalledVersion;
    private Button btnUninstall;
    private PictureBox pbYes;

    #endregion


    #region Constructor

    public ProductControl()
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

    /// <summary>
    /// Install reads this row's Install and its Product.Installed, so a parent row needs its own
    /// Product set.
    /// </summary>
    public ProductControl ParentProduct
    {
      get;
      set;
    }

    /// <summary>
    /// Only SetupInstalledVersion sets this. It is true only for a non-hotfix patch over an Unknown
    /// or Older version, or a non-hotfix, non-patch product with nothing installed.
    /// </summary>
    public bool CanChange
    {
      get;
      set;
    }

    /// <summary>
    /// A ticked box always gives true. An unticked child gives MustInstall when its parent is
    /// ticked or installed. With the parent ticked, MustInstall true gives true and false gives
    /// false; no parent gives false.
    /// </summary>
    public bool Install
    {
      get
      {
        if (chkInstall.Checked)
        {
          return true;
        }
        else if (ParentProduct != null)
        {
          if (ParentProduct.Install || ParentProduct.Product.Installed)
          {
            return m_product.MustInstall;
          }
        }

        return false;
      }
    }

    public CheckBox CheckInstall
    {
      get { return chkInstall; }
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Does not re-query, so InstalledVersion must already be filled in. SetupInstalledVersion may
    /// replace the description set here with a wrong-version message.
    /// </summary>
    public void SetData()
    {
      lblName.Text = m_product.DisplayName;
      lblDesc.Text = m_product.Description;

      SetupInstalledVersion(false);

      Visible = ( ! m_product.Hidden);
    }

    /// <summary>
    /// Gives true only when the row resolves to install and the product is not already installed.
    /// </summary>
    public bool GetData()
    {
      return (Install && ( ! Product.Installed));
    }

    #endregion


    #region Protected Methods

    /// <summary>
    /// Clears one window-style bit from the base parameters, which takes effect when the window
    /// handle is created.
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        cp.Style &= ~0x02000000;
        return cp;
      }
    }

    /// <summary>
    /// Draws a separator 5 pixels above the bottom, from x 3 to the full width, shading gray to
    /// light gray; a 60-pixel row gets it at y 55.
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


    #region Control Event Handlers

    /// <summary>
    /// Only a successful uninstall re-queries and refreshes the row; on failure the row stays as it
    /// was.
    /// </summary>
    private void btnUninstall_Click(object sender, EventArgs e)
    {
      if (InstallUtils.UninstallProduct(m_product.ProductCode))
      {
        SetupInstalledVersion(true);
      }
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Besides the controls, it writes Installed, and for an installed product InstallLocation,
    /// back into the product, where GetData and child rows read it.
    /// </summary>
    private void SetupInstalledVersion(bool reQuery)
    {
      if (reQuery)
      {
        InstallUtils.GetExistingVersion(m_product);
      }

      // A hotfix is offered over the same or an older version, whereas for other products Same
      // counts as already installed.
      if (m_product.IsHotfix)
      {
        if (m_product.InstalledVersion == ExistingVersion.Same || m_product.InstalledVersion == ExistingVersion.Older)
        {
          lblInstalledVersion.Visible = false;
          btnUninstall.Visible = false;

          chkInstall.Visible = true;
          chkInstall.Checked = true;

          pbYes.Visible = false;
          m_product.Installed = false;

          CanChange = false;
        }
        else if (m_product.InstalledVersion == ExistingVersion.None)
        {
          if (m_product.MainProduct)
          {
            lblInstalledVersion.Visible = true;
            lblInstalledVersion.Text = Properties.Resources.IDS_LBL_INSTALLED_VERSION_PROD_NOT_INSTALLED;

            if (StringUtils.StringValid(m_product.WrongVersionMessage))
            {
              lblDesc.Text = m_product.WrongVersionMessage;
            }

            btnUninstall.Visible = false;

            pbYes.Visible = false;

            chkInstall.Visible = false;
            chkInstall.Checked = false;
            chkInstall.Enabled = false;
            CanChange = false;
          }
          else
          {
            lblInstalledVersion.Visible = false;
            btnUninstall.Visible = false;

            chkInstall.Visible = true;
            chkInstall.Checked = true;

            pbYes.Visible = false;

            m_product.Installed = false;

            CanChange = false;
          }
        }
        else
        {
          lblInstalledVersion.Visible = true;
          lblInstalledVersion.Text = Properties.Resources.IDS_LBL_INSTALLED_VERSION_NOT_SUPPORTED;

          if (StringUtils.StringValid(m_product.WrongVersionMessage))
          {
            lblDesc.Text = m_product.WrongVersionMessage;
          }
          else
          {
            lblDesc.Text = String.Format(Properties.Resources.IDS_LBL_DESC_OVERRIDE_VERSION_NOT_SUPPORTED, m_product.TargetVersions.ExportToString());
          }

          btnUninstall.Visible = false;

          pbYes.Visible = false;

          chkInstall.Visible = false;
          chkInstall.Checked = false;
          chkInstall.Enabled = false;
          CanChange = false;
        }
      }
      else
      {
        switch (m_product.InstalledVersion)
        {
          // The tick replaces the check box, and the install location is stored on the product.
          case ExistingVersion.Same:
          case ExistingVersion.Newer:
            lblInstalledVersion.Visible = false;
            btnUninstall.Visible = false;

            chkInstall.Visible = false;
            pbYes.Visible = true;

            m_product.Installed = true;
            m_product.InstallLocation = InstallUtils.GetInstallLocation(m_product.ProductCode, m_product.Is64Bit);

            CanChange = false;
            break;

          // A patch is offered ticked and changeable. A full product gets a disabled box and a
          // visible uninstall button, and a successful uninstall can move it to the None state.
          case ExistingVersion.Unknown:
          case ExistingVersion.Older:
            if (m_product.IsPatch)
            {
              chkInstall.Visible = true;
              chkInstall.Checked = true;
              chkInstall.Enabled = true;

              pbYes.Visible = false;

              lblInstalledVersion.Visible = false;
              btnUninstall.Visible = false;
              CanChange = true;
            }
            else
            {
              chkInstall.Visible = true;
              chkInstall.Checked = false;
              chkInstall.Enabled = false;

              pbYes.Visible = false;

              lblInstalledVersion.Visible = true;
              btnUninstall.Visible = true;

              CanChange = false;
            }
            break;

          // Only a patch gets the unsupported display; for other products this case changes no
          // control.
          case ExistingVersion.NonTarget:
            if (m_product.IsPatch)
            {
              lblInstalledVersion.Visible = true;
              lblInstalledVersion.Text = Properties.Resources.IDS_LBL_INSTALLED_VERSION_NOT_SUPPORTED;
              if (StringUtils.StringValid(m_product.WrongVersionMessage))
              {
                lblDesc.Text = m_product.WrongVersionMessage;
              }
              else
              {
                lblDesc.Text = String.Format(Properties.Resources.IDS_LBL_DESC_OVERRIDE_VERSION_NOT_SUPPORTED, m_product.TargetVersions.ExportToString());
              }

              btnUninstall.Visible = false;

              pbYes.Visible = false;

              chkInstall.Visible = false;
              chkInstall.Checked = false;
              chkInstall.Enabled = false;
              CanChange = false;
            }
            break;

          // A product is offered ticked and changeable, while a patch with nothing to apply to is
          // disabled and shows the not-installed text.
          case ExistingVersion.None:
            if (m_product.IsPatch == false)
            {
              lblInstalledVersion.Visible = false;
              btnUninstall.Visible = false;

              pbYes.Visible = false;

              chkInstall.Visible = true;
              chkInstall.Checked = true;
              chkInstall.Enabled = true;
              CanChange = true;
            }
            else
            {
              lblInstalledVersion.Visible = true;
              lblInstalledVersion.Text = Properties.Resources.IDS_LBL_INSTALLED_VERSION_PROD_NOT_INSTALLED;

              btnUninstall.Visible = false;

              pbYes.Visible = false;

              chkInstall.Visible = true;
              chkInstall.Checked = false;
              chkInstall.Enabled = false;
              CanChange = false;
            }
            break;
        }
      }
    }

    #endregion


    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductControl));
      this.chkInstall = new CheckBox();
      this.lblName = new Label();
      this.lblDesc = new Label();
      this.lblInstalledVersion = new Label();
      this.btnUninstall = new Button();
      this.pbYes = new PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pbYes)).BeginInit();
      this.SuspendLayout();
      // 
      // chkInstall
      // 
      resources.ApplyResources(this.chkInstall, "chkInstall");
      this.chkInstall.Name = "chkInstall";
      this.chkInstall.UseVisualStyleBackColor = true;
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
      // lblInstalledVersion
      // 
      resources.ApplyResources(this.lblInstalledVersion, "lblInstalledVersion");
      this.lblInstalledVersion.Name = "lblInstalledVersion";
      // 
      // btnUninstall
      // 
      resources.ApplyResources(this.btnUninstall, "btnUninstall");
      this.btnUninstall.Name = "btnUninstall";
      this.btnUninstall.UseVisualStyleBackColor = true;
      this.btnUninstall.Click += new EventHandler(this.btnUninstall_Click);
      // 
      // pbYes
      // 
      resources.ApplyResources(this.pbYes, "pbYes");
      this.pbYes.Image = Properties.Resources.yes;
      this.pbYes.Name = "pbYes";
      this.pbYes.TabStop = false;
      // 
      // ProductControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.Transparent;
      this.Controls.Add(this.pbYes);
      this.Controls.Add(this.btnUninstall);
      this.Controls.Add(this.lblInstalledVersion);
      this.Controls.Add(this.lblDesc);
      this.Controls.Add(this.lblName);
      this.Controls.Add(this.chkInstall);
      this.Name = "ProductControl";
      ((System.ComponentModel.ISupportInitialize)(this.pbYes)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
