/*
 * Stand-in for TPQuotes.dll, the native licence check that C_Shareware calls.
 * The licence check stays in force: CheckRegistrationCode always answers 0, not registered.
 */
int CheckRegistrationCode(const char *user_name, const char *registration_code)
{
	(void)user_name;
	(void)registration_code;
	return 0;
}
