namespace IndexingModule {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
    }
}
