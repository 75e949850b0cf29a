/*
 * Collection editors for the property grid. UIBarCollectionEditor and UIBarItemCollectionEditor
 * offer, as addable types, every non-abstract subclass of a given base type found in the
 * assemblies loaded into the current AppDomain. The Traced classes fix the collection and base
 * types in parameterless constructors. UIComboboxItemCollectionEditor instead lets only strings be
 * added, and each new entry starts as an empty string.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace PelriDor
{
	public class UIBarCollectionEditor : CollectionEditor 
	{ 
		/// <summary>
		/// Base type whose concrete subclasses are listed as new-item choices.
		/// </summary>
		Type ItemBaseType; 
		
		public UIBarCollectionEditor(Type collectionType, Type itemBaseType) : base(collectionType) { ItemBaseType = itemBaseType; } 
		
		protected override Type[] CreateNewItemTypes() 
		{ 
			// The loaded assemblies are scanned each time the list is built, so types from
			// assemblies not yet loaded do not appear.
			System.Reflection.Assembly[] AssemblyArray = AppDomain.CurrentDomain.GetAssemblies(); 
			ArrayList Types = new ArrayList();
			foreach(System.Reflection.Assembly Assembly in AssemblyArray) 
			{ 
				foreach(Type Type in Assembly.GetTypes()) 
				{ 
					// With base UIBarBase, abstract classes are skipped and UIBarBase itself is
					// excluded, because IsSubclassOf is false for the type itself.
					if (((Type.IsAbstract == false) && (Type.IsSubclassOf(ItemBaseType)))) 
					{ 
						Types.Add(Type); 
					} 
				} 
			}
			// The ArrayList is copied into a typed array because the override must return Type[].
			Type[] TypeArray = new Type[Types.Count];
			Types.CopyTo(TypeArray); 
			return TypeArray; 
		}
	} 

    public class TracedBarsCollectionEditor : UIBarCollectionEditor
    {
        public TracedBarsCollectionEditor()
            : base(typeof(UIBarCollection), typeof(UIBarBase))
        { 
        }
    }

    public class UIBarItemCollectionEditor : CollectionEditor 
    { 
        Type ItemBaseType; 
		
        public UIBarItemCollectionEditor(Type collectionType, Type itemBaseType) : base(collectionType) { ItemBaseType = itemBaseType; } 
		
        /// <summary>
        /// Uses the same scan as UIBarCollectionEditor: every concrete subclass of ItemBaseType in
        /// any loaded assembly.
        /// </summary>
        protected override Type[] CreateNewItemTypes() 
        { 
            System.Reflection.Assembly[] AssemblyArray = AppDomain.CurrentDomain.GetAssemblies(); 
            ArrayList Types = new ArrayList();
            foreach(System.Reflection.Assembly Assembly in AssemblyArray) 
            { 
                foreach(Type Type in Assembly.GetTypes()) 
                { 
                    if (((Type.IsAbstract == false) && (Type.IsSubclassOf(ItemBaseType)))) 
                    { 
                        Types.Add(Type); 
                    } 
                } 
            }
            Type[] TypeArray = new Type[Types.Count];
            Types.CopyTo(TypeArray); 
            return TypeArray; 
        }
    } 

    public class TracedBarItemsCollectionEditor : UIBarItemCollectionEditor
    {
        /// <summary>
        /// Offers concrete UIButtonBase subclasses as the items that can be added.
        /// </summary>
        public TracedBarItemsCollectionEditor()
            : base(typeof(UIBarCollection), typeof(UIButtonBase))
        { 
        }
    }

    public class UIComboboxItemCollectionEditor : CollectionEditor 
    {
        Type ItemBaseType; 

        public UIComboboxItemCollectionEditor(Type collectionType, Type itemBaseType) 
            : base(collectionType) 
        { 
            ItemBaseType = itemBaseType; 
        }
        
        /// <summary>
        /// String is the single type offered for new entries.
        /// </summary>
        protected override Type[] CreateNewItemTypes() 
        { 
            ArrayList Types = new ArrayList(); 
            Types.Add(typeof(string));

            
            Type[] TypeArray = new Type[Types.Count];
            Types.CopyTo(TypeArray); 
            return TypeArray;
            
            
        }
        
        protected override Type CreateCollectionItemType()
        {
            return base.CreateCollectionItemType ();
        }

        protected override object CreateInstance(Type itemType)
        {
            // String has no parameterless constructor, so a new entry is supplied directly as an
            // empty string.
            return string.Empty;
        }

        protected override object SetItems(object editValue, object[] value)
        {
            return base.SetItems (editValue, value);
        }        

        protected override object[] GetItems(object editValue)
        {
            return base.GetItems (editValue);
        }

        protected override void DestroyInstance(object instance)
        {
            base.DestroyInstance (instance);
        }

        protected override CollectionForm CreateCollectionForm()
        {
            return base.CreateCollectionForm ();
        }
            


    }

    public class TracedComboboxItemsCollectionEditor : UIComboboxItemCollectionEditor
    {
        /// <summary>
        /// The edited collection type is UIComboBoxItemsCollection, and new entries come from the
        /// string-only rules of the base editor.
        /// </summary>
        public TracedComboboxItemsCollectionEditor()
            : base(typeof(UIComboBoxItemsCollection), typeof(UIComboBoxItem))
        { 
        }
    }
}
