// Stand-in for the SDK's billing side (the premium purchase and subscriptions; not rebuilt): the
// player has paid for nothing. Only code among the tests may set the fields to paid.
#pragma warning disable CS0649
namespace Dalmevan.Sauce.Internal
{
    public static class DalmevanPremium
    {
        private static bool _premium;

        public static bool IsPremium()
        {
            return _premium;
        }
    }
}

namespace Dalmevan.Sauce.Internal.IAP
{
    public static class DalmevanIAP
    {
        private static bool _subscribed;

        public static bool IsSubscribed()
        {
            return _subscribed;
        }
    }
}
