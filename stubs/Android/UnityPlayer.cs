// Stands in for Unity's Android player class (Java com.unity3d.player.UnityPlayer), reached through AndroidJavaClass.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public class Activity { }

        public static Activity currentActivity = new Activity();
    }
}
