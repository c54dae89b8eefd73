/*
 * Nationality kinds backed by int and numbered from 0 (Australia) in declaration order; Player
 * casts an int nationalityID straight to this type.
 */
using UnityEngine;

public enum ENationalityType : int
{
	Australia,
	Belgium,
	Brazil,
	Canada,
	China,
	Colombia,
	Denmark,
	Egypt,
	Uk,
	France,
	Germany,
	India,
	Indonesia,
	Israel,
	Italy,
	Japan,
	Malaysia,
	Mexico,
	Netherlands,
	Poland,
	Portugal,
	Romania,
	Russia,
	SaudiArabia,
	SouthCorea,
	Spain,
	Sweden,
	Swiss,
	Taiwan,
	Thailand,
	Turkey,
	Ukraine,
	Urugway,
	USA,
	Vietnam
}
