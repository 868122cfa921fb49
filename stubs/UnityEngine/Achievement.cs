// Stand-in for an achievement kept by the Social stand-in.
namespace UnityEngine.SocialPlatforms
{
    public class Achievement : IAchievement
    {
        public Achievement(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }

        public double percentCompleted { get; set; }

        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }
    }
}
