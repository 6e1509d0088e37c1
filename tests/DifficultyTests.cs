/*
 * Checks the DynamicDifficultyManager singleton: a table of three sub-settings per difficulty in
 * steps of 0.1 around 1.0, selection clamped to hard, and a single lowering after repeated deaths.
 */
using Xunit;

/// <summary>Difficulty rules: the table and lowering the sub-setting after deaths.</summary>
public class DifficultyTests : SceneTest
{
    [Fact]
    public void TableIsCentredOnOneAndDeathsLowerTheSubSetting()
    {
        DynamicDifficultyManager difficulty = DynamicDifficultyManager.Instance;
        Assert.Equal(0.1f, difficulty.m_Increment);
        Assert.Equal(1.0f, difficulty.GetDifficulty(), 3);

        // Easy reads 0.7 and hard 1.3; 5 is out of range and reads as hard.
        difficulty.DifficultySelected(0);
        Assert.Equal(0.7f, difficulty.GetDifficulty(), 3);
        difficulty.DifficultySelected(2);
        Assert.Equal(1.3f, difficulty.GetDifficulty(), 3);
        difficulty.DifficultySelected(5);
        Assert.Equal(1.3f, difficulty.GetDifficulty(), 3);

        difficulty.DifficultySelected(1);
        // One death short of the limit changes nothing, and the next death drops one step, 1.0 to
        // 0.9, keeping 1.0 as the previous value.
        for (int i = 1; i < difficulty.m_TimesToDieToLower; i++)
            difficulty.IncrementDeath();
        Assert.Equal(1.0f, difficulty.GetDifficulty(), 3);
        difficulty.IncrementDeath();
        Assert.Equal(0.9f, difficulty.GetDifficulty(), 3);
        Assert.Equal(1.0f, difficulty.GetPreviousDifficulty(), 3);
        // Twice as many further deaths leave 0.9, so deaths lower the value only once.
        for (int i = 0; i < difficulty.m_TimesToDieToLower * 2; i++)
            difficulty.IncrementDeath();
        Assert.Equal(0.9f, difficulty.GetDifficulty(), 3);

        // Three steps up from 0.9 stop at 1.1, the top of its band, so the third step is ignored.
        difficulty.IncrementDifficulty();
        difficulty.IncrementDifficulty();
        difficulty.IncrementDifficulty();
        Assert.Equal(1.1f, difficulty.GetDifficulty(), 3);

        // Hard with the hard sub-setting is the top of the table: nothing above it to read.
        difficulty.DifficultySelected(2);
        difficulty.IncrementDifficulty();
        Assert.Equal(1.4f, difficulty.GetDifficulty(), 3);
        Assert.Equal(1.4f, difficulty.GetPreviousDifficulty(), 3);
    }
}
