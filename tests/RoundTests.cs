/*
 * plays rounds through Play.Game, which starts, picks a difficulty and clicks past the intro.
 * Play.Waiting returns a seated customer with happy 0 and clears its drunk and doesntPay flags.
 * Play.Throw then walks to that table, presses the topping keys z x c v s d and holds POWER for
 * 0.3 s. The tests check money, fame, the customer's happy value (1 for a wrong or missed order, 2
 * for the right pizza), pausing, winning and losing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void TheRightPizzaPaysItsPriceATipAndFame()
	{
		Play.Game("EASY");
		Customer customer = Play.Waiting();
		// each wished topping adds 4 to a base of 2, so three toppings cost 14 and money becomes
		// 24 with the tip of 10.
		int price = 2 + 4 * new[] { customer.pineapple, customer.salami, customer.mozzarella, customer.ham, customer.cheese, customer.oregano }.Count(t => t);
		string screen = Play.Throw(customer, true);
		Assert.Equal(2, customer.happy);
		Assert.Equal(price + 10, Play.Movement().money);
		// the label shows fame +10, so the round begins at 20.
		Assert.Equal(30, Play.Movement().fame);
		Assert.Contains("label \"+" + price + " +10 fame +10\"", screen);
		Assert.Contains("label \"$" + (price + 10) + " / $1000\"", screen);
	}

	[Fact]
	public void AWrongPizzaPaysNothingAndTheCustomerLeaves()
	{
		Play.Game("EASY");
		Customer customer = Play.Waiting();
		Assert.Contains("label \"+0 +0 fame +0\"", Play.Throw(customer, false));
		Assert.Equal(1, customer.happy);
		Assert.Equal(0, Play.Movement().money);
		Play.Run("wait 5");
		// a destroyed Unity object converts to false, so the customer is gone within 5 s.
		Assert.False(customer);
	}

	[Theory]
	[InlineData("HARD", 19)]
	[InlineData("EASY", 20)]
	public void ACustomerLeftWaitingLeavesAndAnotherComes(string difficulty, int fame)
	{
		Play.Game(difficulty);
		Customer customer = Play.Waiting();
		for (int i = 0; i < 40 && customer.happy == 0; i++) Play.Run("wait 1");
		Assert.Equal(1, customer.happy);
		// a customer leaving unserved costs 1 fame on HARD and none on EASY.
		Assert.Equal(fame, Play.Movement().fame);
		Assert.NotSame(customer, Play.Waiting());
	}

	[Fact]
	public void PauseStopsTheClockAndTheCustomersAndQuitGoesToTheMenu()
	{
		Play.Game("EASY");
		Assert.Contains("label \"$0 / $1000\"", Play.Run("wait 1"));
		string paused = Play.Run("key escape");
		Assert.Contains("label \"PAUSED\"", paused);
		// the POWER button is hidden while paused.
		Assert.DoesNotContain("\"POWER\"", paused);
		float time = Play.Movement().time;
		Vector3[] customers = GameObject.FindGameObjectsWithTag("Asiakas").Select(o => o.transform.position).ToArray();
		Play.Run("wait 3");
		Assert.Equal(time, Play.Movement().time);
		Assert.Equal(customers, GameObject.FindGameObjectsWithTag("Asiakas").Select(o => o.transform.position));
		Play.Run("key escape");
		Play.Run("wait 1");
		// the clock counts down again once the pause ends.
		Assert.True(Play.Movement().time < time);
		Play.Run("key escape");
		// the second unlabeled button on the pause screen leads to the menu.
		Play.Click("", 1);
		Assert.Contains("== menu", Play.Run("wait 0.1"));
	}

	[Fact]
	public void MoneyReachingTheTargetBringsTheHitmanAndWins()
	{
		Play.Game("MEDIUM");
		Play.Movement().money = 1000;
		Play.Run("wait 1");
		// 1000 does not bring the hitman within a second, but 1500 does.
		Assert.False(GameObject.Find("mafioso(Clone)"));
		Play.Movement().money = 1500;
		Play.Run("wait 1");
		Assert.True(GameObject.Find("mafioso(Clone)"));
		Assert.Contains("== win", Play.Run("wait 4"));
	}

	[Fact]
	public void TheClockRunningOutShortOfTheTargetEndsInGameOver()
	{
		Play.Game("EASY");
		// after 150 s on EASY the clock has run out with no money earned.
		Play.Run("wait 150");
		Assert.True(GameObject.Find("mafioso(Clone)"));
		Assert.Contains("label \"GAME OVER\"", Play.Run("wait 5"));
	}
}
