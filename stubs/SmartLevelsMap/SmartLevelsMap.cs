// Stand-in for the Smart Levels Map package: each level's stars kept in PlayerPrefs.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    public interface IMapProgressManager
    {
        int LoadLevelStarsCount(int level);
        void SaveLevelStarsCount(int level, int starsCount);
    }

    public class PlayerPrefsMapProgressManager : IMapProgressManager
    {
        public int LoadLevelStarsCount(int level)
        {
            return PlayerPrefs.GetInt("LevelStars_" + level, 0);
        }

        public void SaveLevelStarsCount(int level, int starsCount)
        {
            PlayerPrefs.SetInt("LevelStars_" + level, starsCount);
            PlayerPrefs.Save();
        }
    }

    public class LevelsMap : MonoBehaviour
    {
        static readonly IMapProgressManager progressManager = new PlayerPrefsMapProgressManager();

        public static void CompleteLevel(int level, int starsCount)
        {
            progressManager.SaveLevelStarsCount(level, starsCount);
        }
    }
}
