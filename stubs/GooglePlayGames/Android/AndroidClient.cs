// Stand-in for the Play Games plug-in's AndroidClient: the device side of the native client; off-device it holds nothing.
namespace GooglePlayGames.Android
{
    public class AndroidClient
    {
    }
}
