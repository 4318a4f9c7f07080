/*
 * Checks the coin counter: each Consumed(0) adds a coin, UseGold subtracts and saves to
 * gold_coins, paying more than owned stops at 0, and a negative amount adds nothing.
 */
using UnityEngine;
using Xunit;

public class BillingTests
{
    [Fact]
    public void CoinsAddPayAndStayAtZeroOrMoreInPlayerPrefs()
    {
        Game.Start();
        GameBillingManager.Consumed(0);
        GameBillingManager.Consumed(0);
        Assert.Equal(2, GameBillingManager.gAmount);
        GameBillingManager.UseGold(1);
        Assert.Equal(1, PlayerPrefs.GetInt("gold_coins"));
        GameBillingManager.UseGold(5);
        Assert.Equal(0, GameBillingManager.gAmount);
        GameBillingManager.UseGold(-3);
        Assert.Equal(0, PlayerPrefs.GetInt("gold_coins"));
    }
}
