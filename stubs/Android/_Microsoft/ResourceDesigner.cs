// Stand-in of the Android/Java platform (_Microsoft.Android.Resource.Designer); not real code from Xamarin.
// On Android these two base classes come from the build-generated resource-designer assembly.
// The projects' Resource classes derive from them and use no members, so they are empty.
namespace _Microsoft.Android.Resource.Designer;

public class ResourceConstant
{
    public ResourceConstant()
    {
    }
}

public class Resource
{
    public Resource()
    {
    }
}
