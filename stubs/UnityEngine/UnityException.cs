// Stand-in for Unity's UnityException: the exception the engine throws for its own errors.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
	}
}
