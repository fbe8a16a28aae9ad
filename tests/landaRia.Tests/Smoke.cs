using UnityEngine;
using Xunit;

public class Smoke
{
	[Fact]
	public void Runs() { Player.Reset(); Player.Step(); Assert.Equal(1, Time.frameCount); }
}
