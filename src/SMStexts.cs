/*
 * Groups one SMSLocalizations entry per language into a single serializable object, with one field
 * per language.
 */
using System;

[Serializable]
public class SMStexts
{
	public SMSLocalizations english;

	public SMSLocalizations chinese;

	public SMSLocalizations korean;

	public SMSLocalizations japanese;

	public SMSLocalizations spanish;

	public SMSLocalizations french;

	public SMSLocalizations german;
}
