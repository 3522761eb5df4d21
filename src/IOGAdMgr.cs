public interface IOGAdMgr
{
}
