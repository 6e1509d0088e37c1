/*
 * Tracks a difficulty multiplier chosen from nine evenly spaced values, arranged as three bands
 * (easy, medium, hard), each with its own easy, medium or hard sub-setting. The player's choice
 * picks the band through DifficultySelected. IncrementDifficulty raises the current band's
 * sub-setting, and IncrementDeath lowers it after enough deaths. Each band keeps its sub-setting
 * and death count separately, so switching to another band and back restores the earlier position.
 * When a death lowers the value, each non-null enemy held by the EnemyManager is asked to
 * recalculate.
 */
using UnityEngine;

public class DynamicDifficultyManager : MonoBehaviour
{
    /// <summary>
    /// Gap between neighbouring values in the table. It is read only in Awake, so later changes do
    /// not alter the table; with 0.1 the table runs from 0.6 to 1.4.
    /// </summary>
    public float m_Increment;
    private DifficultyRange m_DifficultySetting;
    private DifficultyRange m_EasySetting;
    private DifficultyRange m_MediumSetting;
    private DifficultyRange m_HardSetting;
    /// <summary>
    /// Deaths needed within one band before its sub-setting drops; 0 or 1 makes every death lower
    /// it.
    /// </summary>
    public int m_TimesToDieToLower;
    private int m_EasyDeaths;
    private int m_MediumDeaths;
    private int m_HardDeaths;
    /// <summary>
    /// Band times 3 plus the sub-setting: the medium band at its hard sub-setting is 3 + 2 = 5.
    /// </summary>
    private int m_DifficultyIndex;
    private float[] m_DifficultyLevels = new float[9];
    private static DynamicDifficultyManager instance;
    private enum DifficultyRange
    {
        easy,
        medium,
        hard
    }
    public static DynamicDifficultyManager Instance { get { return instance; } }

    private void Awake()
    {
        // Only the first instance registers with Locator, but every instance builds its own table
        // and selects the medium band.
        if (!instance)
        {
            instance = this;
            Locator.Add<DynamicDifficultyManager>(this, false);
        }
        StartDifficulties();
        AssignIncrements();
        // Starts in the medium band at medium, index 4, where the value is exactly 1.
        DifficultySelected(1);
    }

    private void StartDifficulties()
    {
        m_EasySetting = DifficultyRange.medium; // default is medium...
        m_MediumSetting = DifficultyRange.medium;
        m_HardSetting = DifficultyRange.medium;
    }

    private void AssignIncrements()
    {
		m_DifficultyLevels[4] = 1f;
        // Fills indices 3 down to 0. The bound (int)easy - 1 is -1, so index 0 is included.
        for (int i = 3; i > (int)DifficultyRange.easy-1; i--)
        {
			m_DifficultyLevels[i] = m_DifficultyLevels[i+1] - m_Increment;
        }
		// Each step adds m_Increment, so index i ends up holding 1 + (i - 4) * m_Increment.
		for (int i = 5; i < 9; i++)
        {
			m_DifficultyLevels[i] = m_DifficultyLevels[i-1] + m_Increment;
        }
    }

    public int GetDifficultyHighlight()
    {
        // Returns the band (0, 1 or 2), not the sub-setting within it.
        return ((int)m_DifficultySetting);
    }

    /// <summary>
    /// Reads the next index up. At index 8 (hard/hard) there is none above, so it reads index 8.
    /// </summary>
    public float GetPreviousDifficulty()
    {
		return m_DifficultyLevels[Mathf.Min(m_DifficultyIndex+1, m_DifficultyLevels.Length-1)];
    }   
	
    public float GetDifficulty()
    {
		return m_DifficultyLevels[m_DifficultyIndex];  	
    }

    public void DifficultySelected(int Difficulty)
    {
        // Values other than 0, 1 or 2 change nothing. A band's stored sub-setting and death count
        // are kept, so a band lowered earlier comes back lowered.
        switch (Difficulty)
        {
            //easy
            case 0:
                m_DifficultyIndex = (int)m_EasySetting;
                m_DifficultySetting = DifficultyRange.easy;
                break;
            //medium
            case 1:
                m_DifficultyIndex = 3 + (int)m_MediumSetting;
                m_DifficultySetting = DifficultyRange.medium;
                break;
            //hard
            case 2:
                m_DifficultyIndex = 6 + (int)m_HardSetting;
                m_DifficultySetting = DifficultyRange.hard;
                break;
        }
    }

    public void IncrementDifficulty()
    {
        // Raises the current band's sub-setting one step, easy to medium to hard, and stays at
        // hard. The index is recomputed even when nothing changed.
        switch (m_DifficultySetting)
        {
            case DifficultyRange.easy:
                if ((int)m_EasySetting == 0)
                {
                    m_EasySetting = DifficultyRange.medium;
                }
                else if (m_EasySetting == DifficultyRange.medium)
                {
                    m_EasySetting = DifficultyRange.hard;
                }
                m_DifficultyIndex = (int)m_EasySetting;
                break;
            case DifficultyRange.medium:
                if ((int)m_MediumSetting == 0)
                {
                    m_MediumSetting = DifficultyRange.medium;
                }
                else if (m_MediumSetting == DifficultyRange.medium)
                {
                    m_MediumSetting = DifficultyRange.hard;
                }
                m_DifficultyIndex = 3 + (int)m_MediumSetting;
                break;
            case DifficultyRange.hard:
                if ((int)m_HardSetting == 0)
                {
                    m_HardSetting = DifficultyRange.medium;
                }
                else if (m_HardSetting == DifficultyRange.medium)
                {
                    m_HardSetting = DifficultyRange.hard;
                }
                m_DifficultyIndex = 6 + (int)m_HardSetting;
                break;
        }
    }

    /// <summary>
    /// After m_TimesToDieToLower deaths at the current difficulty, lowers its sub-setting by one
    /// step and resets that counter. Once the sub-setting reaches easy, deaths keep counting but
    /// have no effect. Enemies are told to recalculate only when the sub-setting was lowered.
    /// </summary>
    public void IncrementDeath()
    {
        int previousIndex = m_DifficultyIndex;
        switch (m_DifficultySetting)
        {
            case DifficultyRange.easy:
                m_EasyDeaths++;
				// With m_TimesToDieToLower at 3 in the medium band at medium, the third death
				// resets the count, drops to easy and moves the index from 4 to 3. At easy the
				// count keeps rising, so after a later IncrementDifficulty the very next death
				// lowers it again.
				if (m_EasyDeaths >= m_TimesToDieToLower && (int)m_EasySetting != 0)
                {
					m_EasyDeaths = 0;
                    if (m_EasySetting == DifficultyRange.hard)
                    {
                        m_EasySetting = DifficultyRange.medium;
                    }
                    else if (m_EasySetting == DifficultyRange.medium)
                    {
                        m_EasySetting = DifficultyRange.easy;
                    }
                    m_DifficultyIndex = (int)m_EasySetting;
                }
                break;
            case DifficultyRange.medium:
                m_MediumDeaths++;
				if (m_MediumDeaths >= m_TimesToDieToLower && (int)m_MediumSetting != 0)
                {
					m_MediumDeaths = 0;
                    if (m_MediumSetting == DifficultyRange.hard)
                    {
                        m_MediumSetting = DifficultyRange.medium;
                    }
                    else if (m_MediumSetting == DifficultyRange.medium)
                    {
                        m_MediumSetting = DifficultyRange.easy;
                    }
                    m_DifficultyIndex = 3 + (int)m_MediumSetting;
                }
                break;
            case DifficultyRange.hard:
                m_HardDeaths++;
				if (m_HardDeaths >= m_TimesToDieToLower && (int)m_HardSetting != 0)
                {
					m_HardDeaths = 0;
                    if (m_HardSetting == DifficultyRange.hard)
                    {
                        m_HardSetting = DifficultyRange.medium;
                    }
                    else if (m_HardSetting == DifficultyRange.medium)
                    {
                        m_HardSetting = DifficultyRange.easy;
                    }
                    m_DifficultyIndex = 6 + (int)m_HardSetting;
                }
                break;
        }
        if (m_DifficultyIndex != previousIndex)
            SendMessage();
    }

    private void SendMessage()
    {
        // If no EnemyManager is registered, nothing is sent. The null test skips destroyed
        // enemies, and DontRequireReceiver lets enemies without a RecalculateDifficulty method
        // ignore the message.
        EnemyManager em = Locator.Get<EnemyManager>();

        if (em)
        {

            foreach (Enemy enemy in em.Enemies)
            {
                
                if (enemy)
                {
                    enemy.SendMessage("RecalculateDifficulty", SendMessageOptions.DontRequireReceiver);
                }                
            }
        }
    }
}
