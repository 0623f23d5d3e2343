// Stand-in for the Android services' Status, the result status type named by the game's Result interface.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
