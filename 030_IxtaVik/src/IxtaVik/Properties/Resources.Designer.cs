namespace IxtaVik.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        // Fields
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        // Methods
        internal Resources()
        {
        }

        // Properties
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("IxtaVik.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        internal static string bytes
        {
            get
            {
                return ResourceManager.GetString("bytes", resourceCulture);
            }
        }
        internal static Bitmap CheckBox___Checked_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Checked_Disabled", resourceCulture);
            }
        }


        internal static Bitmap CheckBox___Checked_Hover
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Checked_Hover", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Checked_Normal
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Checked_Normal", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Checked_Pressed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Checked_Pressed", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Mixed_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Mixed_Disabled", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Mixed_Hover
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Mixed_Hover", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Mixed_Normal
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Mixed_Normal", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Mixed_Pressed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Mixed_Pressed", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Unchecked_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Unchecked_Disabled", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Unchecked_Hover
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Unchecked_Hover", resourceCulture);
            }
        }

        internal static Bitmap CheckBox___Unchecked_Normal
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Unchecked_Normal", resourceCulture);
            }
        }



        internal static Bitmap CheckBox___Unchecked_Pressed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("CheckBox___Unchecked_Pressed", resourceCulture);
            }
        }

        internal static Icon Choose
        {
            get
            {
                return (Icon) ResourceManager.GetObject("Choose", resourceCulture);
            }
        }

        internal static string CountryConv
        {
            get
            {
                return ResourceManager.GetString("CountryConv", resourceCulture);
            }
        }

        internal static string currencyConv
        {
            get
            {
                return ResourceManager.GetString("currencyConv", resourceCulture);
            }
        }

        internal static Icon Delete
        {
            get
            {
                return (Icon) ResourceManager.GetObject("Delete", resourceCulture);
            }

        }

        internal static Bitmap Down
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Down", resourceCulture);
            }
        }

        internal static Bitmap Down_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Down_Disabled", resourceCulture);
            }
        }

        internal static Bitmap downArrow
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("downArrow", resourceCulture);
            }
        }

        internal static Bitmap enterArrow
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("enterArrow", resourceCulture);
            }
        }

        internal static string IBAN
        {
            get
            {
                return ResourceManager.GetString("IBAN", resourceCulture);
            }
        }

        internal static Bitmap info
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("info", resourceCulture);
            }
        }

        internal static string LanguageConv
        {
            get
            {
                return ResourceManager.GetString("LanguageConv", resourceCulture);
            }
        }

        internal static Bitmap Left
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Left", resourceCulture);
            }
        }

        internal static Bitmap Left_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Left_Disabled", resourceCulture);
            }
        }

        internal static Bitmap leftArrow
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("leftArrow", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Checked_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Checked_Disabled", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Checked_Hover
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Checked_Hover", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Checked_Normal
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Checked_Normal", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Checked_Pressed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Checked_Pressed", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Unchecked_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Unchecked_Disabled", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Unchecked_Hover
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Unchecked_Hover", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Unchecked_Normal
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Unchecked_Normal", resourceCulture);
            }
        }

        internal static Bitmap RadioButton___Unchecked_Pressed
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RadioButton___Unchecked_Pressed", resourceCulture);
            }
        }

        internal static Icon Report
        {
            get
            {
                return (Icon) ResourceManager.GetObject("Report", resourceCulture);
            }

        }

        internal static Icon ReportGroup
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ReportGroup", resourceCulture);
            }

        }

        internal static Icon ReportGroupNew
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ReportGroupNew", resourceCulture);
            }

        }

        internal static Icon ReportNew
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ReportNew", resourceCulture);
            }

        }

        internal static Icon ReportOverride
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ReportOverride", resourceCulture);
            }

        }

        internal static Bitmap Right
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Right", resourceCulture);
            }
        }

        internal static Bitmap Right_Disabled
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Right_Disabled", resourceCulture);
            }
        }

        internal static Icon SortDown
        {
            get
            {
                return (Icon) ResourceManager.GetObject("SortDown", resourceCulture);
            }

        }

        internal static Icon SortUp
        {
            get
            {
                return (Icon) ResourceManager.GetObject("SortUp", resourceCulture);
            }

        }

        internal static Bitmap sqrt
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("sqrt", resourceCulture);
            }
        }

        internal static Icon ssl
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ssl", resourceCulture);
            }

        }

        internal static Icon Obbenix
        {
            get
            {
                return (Icon) ResourceManager.GetObject("Obbenix", resourceCulture);
            }

        }

        internal static Icon Obbenix_32x32_32bit
        {
            get
            {
                return (Icon) ResourceManager.GetObject("Obbenix_32x32_32bit", resourceCulture);
            }

        }

        internal static Bitmap upArrow
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("upArrow", resourceCulture);
            }
        }

        internal static string VATconv
        {
            get
            {
                return ResourceManager.GetString("VATconv", resourceCulture);
            }
        }
    }


}
