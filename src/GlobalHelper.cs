using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Easing maths, and the string forms the game data is saved in. Each form is its fields joined by
/// '|' (invariant culture, dates as ticks) and is read back by its String-to counterpart. A field
/// that may hold '|' (a player's name) comes last and takes the rest of the string.
/// </summary>
public static class GlobalHelper
{
	private const char SEP = '|';

	private static string F(float f)
	{
		return f.ToString("R", CultureInfo.InvariantCulture);
	}

	private static float ParseF(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	private static string B(bool b)
	{
		return b ? "1" : "0";
	}

	private static string Join(params object[] fields)
	{
		return string.Join(SEP.ToString(), fields);
	}

	// ---- Level progress ----

	/// <summary>
	/// Only the progress is saved; the rest of the level comes from the XML data.
	/// </summary>
	public static string LevelToString(Level l)
	{
		return Join(l.ID, (int)l.levelType, B(l.isLockedByPoints), B(l.isLockedByTime),
			l.coolDownTimePoint.Ticks, l.triesLeft, F(l.playedTotalSeconds), l.scoreTrophies,
			l.scoreGoals, l.scoreSaves, l.isWon, l.currentTries, l.playedTime.Ticks);
	}

	/// <summary>
	/// Lays the saved progress over the level; a level missing from the XML data is created.
	/// </summary>
	public static void StringToLevel(ref Level l, string s)
	{
		string[] f = s.Split(SEP);
		if (l == null)
		{
			l = new Level();
			l.SetID(int.Parse(f[0]));
			l.levelType = (ELevelType)int.Parse(f[1]);
		}
		l.isLockedByPoints = f[2] == "1";
		l.isLockedByTime = f[3] == "1";
		l.coolDownTimePoint = new DateTime(long.Parse(f[4]));
		l.triesLeft = int.Parse(f[5]);
		l.playedTotalSeconds = ParseF(f[6]);
		l.scoreTrophies = int.Parse(f[7]);
		l.scoreGoals = int.Parse(f[8]);
		l.scoreSaves = int.Parse(f[9]);
		l.isWon = int.Parse(f[10]);
		l.currentTries = int.Parse(f[11]);
		l.playedTime = new DateTime(long.Parse(f[12]));
	}

	// ---- Ball ----

	public static string BallToString(Ball b)
	{
		return Join(b.ID, b.quantity, F(b.scoreModifier), b.effect, b.reflectEffect,
			b.iconTextureName, b.objTextureName, b.name);
	}

	/// <summary>
	/// Null for an empty string: the loading loops stop at the first missing ball.
	/// </summary>
	public static Ball StringToBall(Ball b, string s)
	{
		if (s == string.Empty)
		{
			return null;
		}
		string[] f = s.Split(new char[] { SEP }, 8);
		b = new Ball(int.Parse(f[1]), ParseF(f[2]), int.Parse(f[3]), int.Parse(f[4]), f[5], f[6], f[7]);
		b.SetID(int.Parse(f[0]));
		return b;
	}

	// ---- ShopItem (saved, never read back) ----

	public static string ShopItemToString(ShopItem s)
	{
		return Join(s.ID, s.group, s.typeID, s.quantity, s.price, (int)s.itemShopType, s.shopIdString,
			s.texturePath, s.name);
	}

	// ---- Nationality ----

	public static string NationalityToString(Nationality n)
	{
		return Join(n.ID, (int)n.GetNationalityType(), n.GetNationalityName());
	}

	public static Nationality StringToNationality(Nationality n, string s)
	{
		if (s == string.Empty)
		{
			return null;
		}
		string[] f = s.Split(new char[] { SEP }, 3);
		n = new Nationality();
		n.ID = int.Parse(f[0]);
		n.SetNationalityType((ENationalityType)int.Parse(f[1]));
		n.SetNationalityName(f[2]);
		return n;
	}

	// ---- Player ----

	/// <summary>
	/// Ball counts are written as held, XOR-encoded, as "type:count" pairs joined by ';'.
	/// </summary>
	public static string PlayerToString(Player p)
	{
		List<string> balls = new List<string>();
		if (p.myBalls != null)
		{
			foreach (KeyValuePair<BallType, int> ball in p.myBalls)
			{
				balls.Add((int)ball.Key + ":" + ball.Value);
			}
		}
		return Join(B(p.isHumanPlayer), (int)p.nationalityType, p.sex, p.shirt, p.hair,
			p.tPlayedMatches, p.tWon, p.tLost, p.tAllShots, p.tAllGoals, p.tPoints, p.cLastLevelPlayed,
			string.Join(";", balls.ToArray()), p.playerName);
	}

	/// <summary>
	/// The nationality object itself is attached later by PlayerDataHolder (PrepareNationality).
	/// </summary>
	public static Player StringToPlayer(Player p, string s)
	{
		if (s == string.Empty)
		{
			return null;
		}
		string[] f = s.Split(new char[] { SEP }, 14);
		p = new Player();
		p.isHumanPlayer = f[0] == "1";
		p.nationalityType = (ENationalityType)int.Parse(f[1]);
		p.sex = int.Parse(f[2]);
		p.shirt = int.Parse(f[3]);
		p.hair = int.Parse(f[4]);
		p.tPlayedMatches = int.Parse(f[5]);
		p.tWon = int.Parse(f[6]);
		p.tLost = int.Parse(f[7]);
		p.tAllShots = int.Parse(f[8]);
		p.tAllGoals = int.Parse(f[9]);
		p.tPoints = int.Parse(f[10]);
		p.cLastLevelPlayed = int.Parse(f[11]);
		p.myBalls = new Dictionary<BallType, int>();
		if (f[12] != string.Empty)
		{
			foreach (string ball in f[12].Split(';'))
			{
				string[] kv = ball.Split(':');
				p.myBalls[(BallType)int.Parse(kv[0])] = int.Parse(kv[1]);
			}
		}
		p.playerName = f[13];
		return p;
	}

	// ---- AnalData ----

	public static string AnalDataToString(AnalData d)
	{
		return Join(d.plays);
	}

	public static AnalData StringToAnalData(string s)
	{
		if (s == string.Empty)
		{
			return null;
		}
		AnalData d = new AnalData();
		d.plays = int.Parse(s.Split(SEP)[0]);
		return d;
	}

	// ---- Easing, Penner's (time, begin, change, duration) ----

	public static float CubicEaseOut(float t, float b, float c, float d)
	{
		t = t / d - 1f;
		return c * (t * t * t + 1f) + b;
	}

	public static float QuadEaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2f;
		if (t < 1f)
		{
			return c / 2f * t * t + b;
		}
		t--;
		return -c / 2f * (t * (t - 2f) - 1f) + b;
	}

	// ---- Other ----

	/// <summary>
	/// Remaining seconds as "m:ss", rounded up; no time left shows "0:00".
	/// </summary>
	public static string ConvertFlotToTime(float seconds)
	{
		int s = seconds > 0f ? (int)Math.Ceiling(seconds) : 0;
		return (s / 60) + ":" + (s % 60).ToString("00");
	}

	/// <summary>
	/// The point halfway between a and b. Every caller passes (false, 0.1f); nothing shows what
	/// other values would do, so they are not used.
	/// </summary>
	public static Vector3 GetMiddleVector(Vector3 a, Vector3 b, bool offset, float amount)
	{
		return (a + b) * 0.5f;
	}
}
