// Stand-in for the third-party control suite: the product's own skin, a blank placeholder class.
namespace DevExpress.UserSkins
{
    public class IxridexSkin
    {
    }
}
