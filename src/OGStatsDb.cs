public class OGStatsDb
{
}
