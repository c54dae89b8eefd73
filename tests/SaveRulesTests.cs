/*
 * Checks the save formats. SecurePrefs must treat values changed through plain PlayerPrefs as
 * absent. Each GlobalHelper to-string and from-string pair must give back the fields it wrote.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveRulesTests
{
	[Fact]
	public void AlteredSecureValueReadsAsDefault()
	{
		Engine.Reset();
		SecurePrefs.SetInt("globalScore", 7);
		SecurePrefs.SetInt("waterBottles", 5);
		SecurePrefs.SetString("PlayerData", "Bob");
		// Rewriting keys through PlayerPrefs alters them. SecurePrefs then returns the caller's
		// default (-1) or an empty string, while the untouched waterBottles still reads 5.
		PlayerPrefs.SetInt("globalScore", 99);
		PlayerPrefs.SetString("PlayerData", "Eve");
		Assert.Equal(-1, SecurePrefs.GetInt("globalScore", -1));
		Assert.Equal("", SecurePrefs.GetString("PlayerData"));
		Assert.Equal(5, SecurePrefs.GetInt("waterBottles", -1));
	}

	[Fact]
	public void StringFormsReadBack()
	{
		DateTime when = new DateTime(2014, 6, 12, 20, 0, 5);
		Level l = new Level { triesLeft = 2, isLockedByTime = true, coolDownTimePoint = when, playedTotalSeconds = 1.5f, scoreTrophies = 3, currentTries = 1, isWon = 1 };
		l.SetID(4);
		Level lb = null;
		GlobalHelper.StringToLevel(ref lb, GlobalHelper.LevelToString(l));
		Assert.Equal((4, 2, true, when, 1.5f, 3, 1, 1), (lb.ID, lb.triesLeft, lb.isLockedByTime, lb.coolDownTimePoint, lb.playedTotalSeconds, lb.scoreTrophies, lb.currentTries, lb.isWon));

		Ball b = new Ball(3, 1.5f, 1, 2, "icon", "tex", "Fat");
		b.SetID(8);
		Ball bb = GlobalHelper.StringToBall(null, GlobalHelper.BallToString(b));
		Assert.Equal((8, 3, 1.5f, 1, 2, "icon", "tex", "Fat"), (bb.ID, bb.quantity, bb.scoreModifier, bb.effect, bb.reflectEffect, bb.iconTextureName, bb.objTextureName, bb.name));

		Nationality n = new Nationality { ID = 5 };
		n.SetNationalityType((ENationalityType)5);
		n.SetNationalityName("Brazil");
		Nationality nb = GlobalHelper.StringToNationality(null, GlobalHelper.NationalityToString(n));
		Assert.Equal((5, (ENationalityType)5, "Brazil"), (nb.ID, nb.GetNationalityType(), nb.GetNationalityName()));

		// The name includes "|", and the round trip must keep it.
		Player p = new Player { isHumanPlayer = true, nationalityType = (ENationalityType)2, sex = 1, tWon = 4, playerName = "Bo|b" };
		p.AddBall(BallType.Fat, 3);
		Player pb = GlobalHelper.StringToPlayer(null, GlobalHelper.PlayerToString(p));
		Assert.Equal((true, (ENationalityType)2, 1, 4, 3, "Bo|b"), (pb.isHumanPlayer, pb.nationalityType, pb.sex, pb.tWon, pb.GetBallAmount(BallType.Fat), pb.playerName));

		Assert.Equal(6, GlobalHelper.StringToAnalData(GlobalHelper.AnalDataToString(new AnalData { plays = 6 })).plays);
	}

	[Fact]
	public void EmptyBallStringEndsLoading()
	{
		// An empty ball string gives null, not a ball.
		Assert.Null(GlobalHelper.StringToBall(null, string.Empty));
	}
}
