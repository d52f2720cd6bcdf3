/*
 * Exposes, through ActionType, the System.Type an action works with.
 */
using System;

public interface IUniversalAction
{
	Type ActionType {get;}
}
