/*
 * Event payload holding the Grid.ClearResult entries produced by one clear pass.
 */
using System;

public class EventArgsClearBricks : EventArgs
{
	public Grid.ClearResult[] clearResults;
}
