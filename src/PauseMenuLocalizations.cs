/*
 * Holds one PauseMenutexts set per supported language. PauseMenuScript picks one of them by the
 * engine's language name.
 */
using System;

[Serializable]
public class PauseMenuLocalizations
{
	public PauseMenutexts english;

	public PauseMenutexts chinese;

	public PauseMenutexts korean;

	public PauseMenutexts japanese;

	public PauseMenutexts spanish;

	public PauseMenutexts french;

	public PauseMenutexts german;

	public PauseMenuLocalizations()
	{
	}
}
