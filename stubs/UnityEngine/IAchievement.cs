// Stand-in for UnityEngine.SocialPlatforms.IAchievement.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }

        double percentCompleted { get; set; }

        bool completed { get; }
    }
}
