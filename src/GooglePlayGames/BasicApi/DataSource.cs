/*
 * Chooses whether reads may use cached data or must use the network.
 */
namespace GooglePlayGames.BasicApi
{
	public enum DataSource {
		ReadCacheOrNetwork, ReadNetworkOnly
	}
}
