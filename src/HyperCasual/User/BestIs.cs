/*
 * Chooses whether the highest or the least value counts as best.
 */
namespace HyperCasual.User
{
    public enum BestIs
    {
        Highest,
        Least
    }
}
