namespace CYTADOR.EQTR.Mobile {


	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
}
}
