#pragma warning disable 1591

namespace Calnetro.Core.Droid {
    
    
    /// <summary>
    ///  Fallback Resource class stub (used by XML/AXML in design-time mode only)..
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        /// <summary>
        ///  Fallback attribute class stub.
        /// </summary>
        public class Attribute {
            public static int MvxBind = 2130771968;
            
            public static int MvxDropDownItemTemplate = 2130771972;
            
            public static int MvxGroupItemTemplate = 2130771973;
            
            public static int MvxItemTemplate = 2130771971;
            
            public static int MvxLang = 2130771969;
            
            public static int MvxSource = 2130771974;
            
            public static int MvxTemplate = 2130771970;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        /// <summary>
        ///  Fallback ID class stub.
        /// </summary>
        public class Id {
            public static int MvvmCrossTagId = 2130903040;
            
            public static int MvxBindingTagUnique = 2130903041;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        /// <summary>
        ///  Fallback string class stub.
        /// </summary>
        public class String {
            public static int ApplicationName = 2130837505;
            
            public static int Hello = 2130837504;
            
            public static int library_name = 2130837506;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        /// <summary>
        ///  Fallback styleable class stub.
        /// </summary>
        public class Styleable {
            public static int[] MvxBinding = new int[] {
                    2130771968,
                    2130771969};
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxBind</c>
            ///  attribute's value can be found in the <c>MvxBinding</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxBind</c></p>
            /// </summary>
            public static int MvxBinding_MvxBind = 0;
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxLang</c>
            ///  attribute's value can be found in the <c>MvxBinding</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxLang</c></p>
            /// </summary>
            public static int MvxBinding_MvxLang = 1;
            
            public static int[] MvxControl = new int[] {
                    2130771970};
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxTemplate</c>
            ///  attribute's value can be found in the <c>MvxControl</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxTemplate</c></p>
            /// </summary>
            public static int MvxControl_MvxTemplate = 0;
            
            public static int[] MvxExpandableListView = new int[] {
                    2130771973};
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxGroupItemTemplate</c>
            ///  attribute's value can be found in the <c>MvxExpandableListView</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxGroupItemTemplate</c></p>
            /// </summary>
            public static int MvxExpandableListView_MvxGroupItemTemplate = 0;
            
            public static int[] MvxImageView = new int[] {
                    2130771974};
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxSource</c>
            ///  attribute's value can be found in the <c>MvxImageView</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxSource</c></p>
            /// </summary>
            public static int MvxImageView_MvxSource = 0;
            
            public static int[] MvxListView = new int[] {
                    2130771971,
                    2130771972};
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxDropDownItemTemplate</c>
            ///  attribute's value can be found in the <c>MvxListView</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxDropDownItemTemplate</c></p>
            /// </summary>
            public static int MvxListView_MvxDropDownItemTemplate = 1;
            
            /// <summary>
            ///  <p>This symbol is the offset where the <c>Calnetro.Core.Droid.Resource.Attribute.MvxItemTemplate</c>
            ///  attribute's value can be found in the <c>MvxListView</c> array.
            ///  </p>
            /// <p>Attribute name:
            /// <c>MvxItemTemplate</c></p>
            /// </summary>
            public static int MvxListView_MvxItemTemplate = 0;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
