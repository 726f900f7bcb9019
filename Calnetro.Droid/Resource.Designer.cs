#pragma warning disable 1591

namespace Calnetro.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class Attribute {
			
			// aapt resource value: 0x7f010000
			public static int MvxBind = 2130771968;
			
			// aapt resource value: 0x7f010004
			public static int MvxDropDownItemTemplate = 2130771972;
			
			// aapt resource value: 0x7f010005
			public static int MvxGroupItemTemplate = 2130771973;
			
			// aapt resource value: 0x7f010003
			public static int MvxItemTemplate = 2130771971;
			
			// aapt resource value: 0x7f010001
			public static int MvxLang = 2130771969;
			
			// aapt resource value: 0x7f010006
			public static int MvxSource = 2130771974;
			
			// aapt resource value: 0x7f010002
			public static int MvxTemplate = 2130771970;
			
			// aapt resource value: 0x7f01000a
			public static int ahBarColor = 2130771978;
			
			// aapt resource value: 0x7f010012
			public static int ahBarLength = 2130771986;
			
			// aapt resource value: 0x7f010011
			public static int ahBarWidth = 2130771985;
			
			// aapt resource value: 0x7f01000f
			public static int ahCircleColor = 2130771983;
			
			// aapt resource value: 0x7f01000e
			public static int ahDelayMillis = 2130771982;
			
			// aapt resource value: 0x7f010010
			public static int ahRadius = 2130771984;
			
			// aapt resource value: 0x7f01000b
			public static int ahRimColor = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public static int ahRimWidth = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public static int ahSpinSpeed = 2130771981;
			
			// aapt resource value: 0x7f010007
			public static int ahText = 2130771975;
			
			// aapt resource value: 0x7f010008
			public static int ahTextColor = 2130771976;
			
			// aapt resource value: 0x7f010009
			public static int ahTextSize = 2130771977;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public static int ic_errorstatus = 2130837504;
			
			// aapt resource value: 0x7f020001
			public static int ic_successstatus = 2130837505;
			
			// aapt resource value: 0x7f020002
			public static int rb_deselected_icon_light = 2130837506;
			
			// aapt resource value: 0x7f020003
			public static int rb_selected_icon_light = 2130837507;
			
			// aapt resource value: 0x7f020004
			public static int roundedbg = 2130837508;
			
			// aapt resource value: 0x7f020005
			public static int roundedbgdark = 2130837509;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class Id {
			
			// aapt resource value: 0x7f040000
			public static int MvvmCrossTagId = 2130968576;
			
			// aapt resource value: 0x7f040001
			public static int MvxBindingTagUnique = 2130968577;
			
			// aapt resource value: 0x7f040004
			public static int loadingImage = 2130968580;
			
			// aapt resource value: 0x7f040002
			public static int loadingProgressBar = 2130968578;
			
			// aapt resource value: 0x7f040005
			public static int loadingProgressWheel = 2130968581;
			
			// aapt resource value: 0x7f040003
			public static int textViewStatus = 2130968579;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public static int loading = 2130903040;
			
			// aapt resource value: 0x7f030001
			public static int loadingimage = 2130903041;
			
			// aapt resource value: 0x7f030002
			public static int loadingprogress = 2130903042;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class String {
			
			// aapt resource value: 0x7f050000
			public static int library_name = 2131034112;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public partial class Styleable {
			
			// aapt resource value: [2130771968, 2130771969]
			public static int[] MvxBinding = new int[] {
					2130771968,
					2130771969};
			
			// aapt resource value: 0
			public static int MvxBinding_MvxBind = 0;
			
			// aapt resource value: 1
			public static int MvxBinding_MvxLang = 1;
			
			// aapt resource value: 2130771970
			public static int[] MvxControl = new int[] {
					2130771970};
			
			// aapt resource value: 0
			public static int MvxControl_MvxTemplate = 0;
			
			// aapt resource value: 2130771973
			public static int[] MvxExpandableListView = new int[] {
					2130771973};
			
			// aapt resource value: 0
			public static int MvxExpandableListView_MvxGroupItemTemplate = 0;
			
			// aapt resource value: 2130771974
			public static int[] MvxImageView = new int[] {
					2130771974};
			
			// aapt resource value: 0
			public static int MvxImageView_MvxSource = 0;
			
			// aapt resource value: [2130771971, 2130771972]
			public static int[] MvxListView = new int[] {
					2130771971,
					2130771972};
			
			// aapt resource value: 1
			public static int MvxListView_MvxDropDownItemTemplate = 1;
			
			// aapt resource value: 0
			public static int MvxListView_MvxItemTemplate = 0;
			
			// aapt resource value: [2130771975, 2130771976, 2130771977, 2130771978, 2130771979, 2130771980, 2130771981, 2130771982, 2130771983, 2130771984, 2130771985, 2130771986]
			public static int[] ProgressWheel = new int[] {
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986};
			
			// aapt resource value: 3
			public static int ProgressWheel_ahBarColor = 3;
			
			// aapt resource value: 11
			public static int ProgressWheel_ahBarLength = 11;
			
			// aapt resource value: 10
			public static int ProgressWheel_ahBarWidth = 10;
			
			// aapt resource value: 8
			public static int ProgressWheel_ahCircleColor = 8;
			
			// aapt resource value: 7
			public static int ProgressWheel_ahDelayMillis = 7;
			
			// aapt resource value: 9
			public static int ProgressWheel_ahRadius = 9;
			
			// aapt resource value: 4
			public static int ProgressWheel_ahRimColor = 4;
			
			// aapt resource value: 5
			public static int ProgressWheel_ahRimWidth = 5;
			
			// aapt resource value: 6
			public static int ProgressWheel_ahSpinSpeed = 6;
			
			// aapt resource value: 0
			public static int ProgressWheel_ahText = 0;
			
			// aapt resource value: 1
			public static int ProgressWheel_ahTextColor = 1;
			
			// aapt resource value: 2
			public static int ProgressWheel_ahTextSize = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
