/*
 * Lowercase profile image size names, numbered 0 to 3 from large to square.
 */
using UnityEngine;


public enum FacebookProfileImageSize
{
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}
