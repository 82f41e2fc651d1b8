/*
 * Checks small helpers: thousands dots in number strings, a modulo that stays non-negative for
 * negative input, random draws that skip given values, and shuffles that keep every element. It
 * also checks that reloading the race replaces the GameManager singleton and that the finders see
 * the current scene.
 */
using System.Linq;
using Xunit;

public class HelperTests
{
	[Fact]
	public void DotStringPutsADotBeforeEachThousand ()
	{
		Assert.Equal("0", DotString.Convert(0));
		Assert.Equal("999", DotString.Convert(999));
		Assert.Equal("1.000", DotString.Convert(1000));
		Assert.Equal("1.234.567", DotString.Convert(1234567));
	}

	[Fact]
	public void ModOfNegativesIsNonNegative ()
	{
		Assert.Equal(2, GnatMisc.mod(-1, 3));
		Assert.Equal(0, GnatMisc.mod(-3, 3));
		Assert.Equal(1, GnatMisc.mod(4, 3));
	}

	[Fact]
	public void NextExcludingNeverGivesTheExcludedValues ()
	{
		for (int i = 0; i < 200; i++)
		{
			int one = GnatMisc.random.NextExcluding(4, 2);
			Assert.InRange(one, 0, 3);
			Assert.NotEqual(2, one);
			int many = GnatMisc.random.NextExcluding(5, new[] { 3, 0 });
			Assert.Contains(many, new[] { 1, 2, 4 });
		}
	}

	[Fact]
	public void RandomPermutationKeepsEveryElementAndMovesEachOne ()
	{
		int[] values = { 0, 1, 2, 3, 4 };
		for (int n = 0; n < 50; n++)
		{
			int[] shuffled = GnatMisc.RandomPermutation(values).ToArray();
			Assert.Equal(values, shuffled.OrderBy(v => v));
			// Each index must hold another value after the shuffle, so no element may stay in
			// place; the check runs 50 times because the order is random.
			Assert.All(values, i => Assert.NotEqual(i, shuffled[i]));
		}
	}
}

public class EngineJoinTests
{
	[Fact]
	public void J31SingletonsAndFindersSeeTheCurrentScene ()
	{
		GameManager first = Play.Race();
		Assert.Same(first, GameManager.instance);
		Assert.Same(first, first.FindObjectOfType<GameManager>());
		Assert.Equal(4, first.FindObjectsOfType<WheelBehaviour>().Length);
		GameManager second = Play.Race();
		Assert.NotSame(first, second);
		Assert.Same(second, GameManager.instance);
	}
}
