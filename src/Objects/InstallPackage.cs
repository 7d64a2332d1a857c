/*
 * Top-level model of an install package. Beyond the name, version and bitness from BaseObject, it
 * owns lists of components, products, languages and URL buttons. These are created once in the
 * constructor and exposed without setters, so they are never null. It also carries an existing
 * product, a running app and UI flags. The pre-option members delegate to the product returned by
 * Products.GetOptionItem.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class InstallPackage : BaseObject
    {
        ProductList m_componentList;

        ProductList m_prodList;

        LanguageList m_langList;

        UrlButtonList m_buttonList;
        public InstallPackage()
        {
            this.m_componentList = new ProductList();
            this.m_prodList = new ProductList();
            this.m_langList = new LanguageList();
            this.m_buttonList = new UrlButtonList();
        }

        public ProductList Components
        {
            get
            {
                return this.m_componentList;
            }
        }

        public ProductList Products
        {
            get
            {
                return this.m_prodList;
            }
        }

        public Product ExistProduct{get; set;}

        public RunningApp RunningProduct { get; set; }

        public LanguageList Languages
        {
            get
            {
                return this.m_langList;
            }
        }

        public UrlButtonList Buttons
        {
            get
            {
                return this.m_buttonList;
            }
        }

        /// <summary>
        /// The first language in the list counts as the selection; this returns null when no
        /// language has been added.
        /// </summary>
        public Language SelectedLanguage
        {
            get
            {
                if (this.m_langList.Count > 0)
                {
                    return this.m_langList.List[0];
                }

                return null;
            }
        }

        public bool SKipLicense{get; set;}

        public bool LoadUIImages{get; set;}

        public string HeaderVersion { get; set; }

        public bool HasPreOptionSelected
        {
            get
            {
                Product oItem = this.Products.GetOptionItem();
                return (oItem != null && oItem.HasPreOptions && oItem.PreOptions.HasSelection);
            }
        }

        /// <summary>
        /// Returns false when there is no option product; otherwise it returns whatever
        /// PreOptions.SetSelection reports for the given name.
        /// </summary>
        public bool SetPreOption(string name)
        {
            Product oItem = this.Products.GetOptionItem();
            return (oItem != null && oItem.PreOptions.SetSelection(name));
        }
    }
}
