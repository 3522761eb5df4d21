// Stand-in for the LitJson copy that Prime31 ships (namespace P31.ThirdParty.LitJson): it hands
// on to the served LitJson package.

namespace P31.ThirdParty.LitJson
{
    public static class JsonMapper
    {
        public static T ToObject<T>(string json) { return global::LitJson.JsonMapper.ToObject<T>(json); }
    }
}
