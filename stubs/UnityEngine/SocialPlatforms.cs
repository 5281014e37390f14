// Stand-in for the namespaces of Unity's social API that the score scripts import; they use
// none of its members, so each namespace holds only its platform class.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : ISocialPlatform { }
}
