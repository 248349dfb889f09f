/*
 * Stand-in for KERNEL32.DLL!GetUserDefaultLCID, which C_Print.PageSetup calls to decide metric
 * units. Privibex.exe.config maps this one entry here under Mono. It answers the Windows locale
 * id of the user's locale (LC_ALL, else LC_MEASUREMENT, else LANG, as "de_DE.UTF-8"); a locale
 * it does not know counts as en-US.
 */
#include <stdlib.h>
#include <string.h>

static const struct { const char *name; int lcid; } s_Locales[] = {
	{ "de_DE", 0x0407 }, { "de_AT", 0x0C07 }, { "de_CH", 0x0807 }, { "de_LU", 0x1007 }, { "de_LI", 0x1407 },
	{ "en_US", 0x0409 }, { "en_GB", 0x0809 }, { "en_CA", 0x1009 }, { "en_AU", 0x0C09 },
	{ "fr_FR", 0x040C }, { "fr_CH", 0x100C }, { "it_IT", 0x0410 }, { "nl_NL", 0x0413 }, { "es_ES", 0x0C0A }
};

int GetUserDefaultLCID(void)
{
	const char *locale = NULL;
	const char *names[] = { "LC_ALL", "LC_MEASUREMENT", "LANG" };
	for (size_t i = 0; i < sizeof names / sizeof names[0] && (locale == NULL || *locale == 0); i++)
		locale = getenv(names[i]);
	for (size_t i = 0; locale != NULL && i < sizeof s_Locales / sizeof s_Locales[0]; i++)
		if (strncmp(locale, s_Locales[i].name, 5) == 0)
			return s_Locales[i].lcid;
	return 0x0409;
}
