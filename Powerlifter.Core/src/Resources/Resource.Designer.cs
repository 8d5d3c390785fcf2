#pragma warning disable 1591

namespace Powerlifter {
	
	
	/// <summary>
	///  Helper class which provides access to resource items.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public partial class Resource {
		
		static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public Resource() {
		}
		
		public partial class Attribute {
			
			static Attribute() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
	}
}
#pragma warning restore 1591
