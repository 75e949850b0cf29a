/*
 * Wraps one enum value as a leaf speed link under a UIPaneItem. Its name is the enum's ToString
 * result, its image comes from the parent, and it never has child links. Init picks the display
 * text from the enum's localization attribute when there is one. Go either switches the parent
 * into this mode or runs the optional handler, and TzTypesSettings.isShifted decides which path
 * runs.
 */
using System.Collections.Generic;
using System.Drawing;
using IxtaVik;

namespace PelriDor
{
    public class UIPaneItemSubMode : ISpeedLink
    {
        private UIPaneItem parent;
        private string name;
        private string text;
        private int textID;
        private System.Enum actionEnum;

        /// <summary>
        /// Only the three-argument constructor sets this; the two-argument constructor leaves it
        /// null.
        /// </summary>
        public readonly NullEventHandler handler;

        public System.Enum ActionEnum
        {
            get{ return actionEnum; }
        }

        public UIPaneItemSubMode(UIPaneItem parent, System.Enum actionEnum)
        {
            this.parent = parent;
            this.name = actionEnum.ToString();
            this.text = this.name;
            this.textID = 0;
            this.actionEnum = actionEnum;
            Init();
        }

        public UIPaneItemSubMode(UIPaneItem parent, System.Enum actionEnum, NullEventHandler handler)
        {
            this.parent = parent;
            this.name = actionEnum.ToString();
            this.text = this.name;
            this.textID = 0;
            this.handler = handler;
            this.actionEnum = actionEnum;
            Init();
        }

        #region ISpeedLink Members

        /// <summary>
        /// With no attribute, text stays the enum name and textID stays 0. A positive
        /// LocalizationID sets both text and textID from the attribute. Otherwise textID stays 0
        /// and TzLocalization.GetEnumText supplies the text.
        /// </summary>
        private void Init()
        {
            if (actionEnum != null)
            {
                TzLocalizationAttribute attr = TzAttributProvider.GetLocalizationAttribute(actionEnum);
                if (attr != null)
                {
                    if (attr.LocalizationID > 0)
                    {
                        this.text = attr.Text;
                        this.textID = attr.LocalizationID;
                    }
                    else
                    {
                        text = TzLocalization.GetEnumText(actionEnum, false);
                    }
                }
            }
        }

        public List<ISpeedLink> Links
        {
            // A new empty list is built on each read, so anything a caller adds to it is not kept.
            get { return new List<ISpeedLink>(); }
        }

        public string Name
        {
            get { return name; }
        }

        public string Text
        {
            get {
                return TzLocalization.CreateText(this.textID, this.text);
            }
        }

        public int TextID
        {
            get { return textID; }
        }

        public Image Image
        {
            get { return this.ParentLink.Image; }
        }

        public ISpeedLink ParentLink
        {
            get { return this.parent; }
        }

        /// <summary>
        /// When shifted, the mode switch runs first, and the handler runs only if the switch
        /// succeeded. When not shifted, a handler replaces the switch, and the method then returns
        /// false.
        /// </summary>
        public bool Go()
        {
            if (TzTypesSettings.isShifted)
            {
                if (!parent.GoToMode(this)) 
                    return false;
                else
                {
                    if (handler != null)
                        handler();
                    return true;
                }
            }
            else
            {
                if (handler != null)
                    handler();
                else return parent.GoToMode(this);
                return false;
            }
        }

        #endregion
    }
}
