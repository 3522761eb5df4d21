public class OGAdUnity : OGAdBase
{
}
