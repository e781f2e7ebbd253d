/* Stand-in for the host application's native QBSearch.dll, exporting only what the search panel calls; the host would answer from its open company file, this answers from environment variables. */
#include <ctype.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

struct menu_command {
    int id;
    const char *name;   /* name and info are written as-is: XML-escaped literals */
    const char *info;   /* where the command sits in the menus */
    int available;
    int can_launch;
    int weight;
};

static const struct menu_command menu_table[] = {
    {  1, "Create Invoices",   "Customers &gt; Create Invoices",          1, 1, 10 },
    {  2, "Receive Payments",  "Customers &gt; Receive Payments",         1, 1,  9 },
    {  3, "Enter Bills",       "Vendors &gt; Enter Bills",                1, 1,  8 },
    {  4, "Pay Bills",         "Vendors &gt; Pay Bills",                  1, 1,  8 },
    {  5, "Write Cheques",     "Banking &gt; Write Cheques",              1, 1,  7 },
    {  6, "Make Deposits",     "Banking &gt; Make Deposits",              1, 1,  6 },
    {  7, "Chart of Accounts", "Lists &gt; Chart of Accounts",            1, 1,  6 },
    {  8, "Item List",         "Lists &gt; Item List",                    1, 1,  5 },
    {  9, "Customer Centre",   "Customers &gt; Customer Centre",          1, 0,  5 },
    { 10, "Payroll Centre",    "Employees &gt; Payroll Centre",           0, 0,  4 },
    { 11, "Create Estimates",  "Customers &gt; Create Estimates",         1, 1,  4 },
    { 12, "Reports Centre",    "Reports &gt; Reports Centre",             1, 1,  3 },
};

#define MENU_COUNT (sizeof menu_table / sizeof menu_table[0])

/* Returns the value of an environment variable, or NULL if it is unset or empty. */
static const char *env_value(const char *name)
{
    const char *v = getenv(name);
    return (v != NULL && *v != '\0') ? v : NULL;
}

static char *dup_string(const char *s)
{
    char *copy = malloc(strlen(s) + 1);
    if (copy != NULL)
        strcpy(copy, s);
    return copy;
}

/* GetConnectionString: out[0] = "DBF=<QBSEARCH_DB>" (malloc'd); returns 1, or 0 if the
   variable is unset or empty (out[0] untouched). */
EXPORT int GetConnectionString(char **out)
{
    const char *db = env_value("QBSEARCH_DB");
    char *s;

    if (out == NULL || db == NULL || (s = malloc(strlen(db) + 5)) == NULL)
        return 0;
    strcpy(s, "DBF=");
    strcat(s, db);
    out[0] = s;
    return 1;
}

/* GetCurrentUser: out[0] = QBSEARCH_USER, else the login name, else "user" (malloc'd);
   returns 1. */
EXPORT int GetCurrentUser(char **out)
{
    const char *user = env_value("QBSEARCH_USER");
    char *s;

    if (user == NULL)
        user = env_value("USER");
    if (user == NULL) {
        struct passwd *pw = getpwuid(geteuid());
        user = (pw != NULL && pw->pw_name != NULL) ? pw->pw_name : "user";
    }
    if (out == NULL || (s = dup_string(user)) == NULL)
        return 0;
    out[0] = s;
    return 1;
}

/* ExecuteQBCommand: the host would run the command; this appends it plus '\n' to the file
   named by QBSEARCH_COMMAND_LOG. Returns 0, or -1 if the variable is unset or the file
   cannot be written. */
EXPORT int64_t ExecuteQBCommand(const char *command)
{
    const char *path = env_value("QBSEARCH_COMMAND_LOG");
    FILE *f;
    int ok;

    if (path == NULL || (f = fopen(path, "a")) == NULL)
        return -1;
    ok = fprintf(f, "%s\n", command != NULL ? command : "") >= 0;
    ok = (fclose(f) == 0) && ok;
    return ok ? 0 : -1;
}

/* GetCurrencyCode: out[0] = QBSEARCH_CURRENCY as a malloc'd NUL-terminated UTF-16 string (a
   currency code is ASCII, so each byte is widened); returns 1, or 0 if the variable is unset or
   empty. */
EXPORT int GetCurrencyCode(uint16_t **out)
{
    const char *code = env_value("QBSEARCH_CURRENCY");
    uint16_t *w;
    size_t i, n;

    if (out == NULL || code == NULL || (w = malloc(((n = strlen(code)) + 1) * sizeof *w)) == NULL)
        return 0;
    for (i = 0; i <= n; i++)
        w[i] = (unsigned char)code[i];
    out[0] = w;
    return 1;
}

/* Case-insensitive search for the first len bytes of needle in haystack. */
static int contains_ci(const char *haystack, const char *needle, size_t len)
{
    for (; *haystack != '\0'; haystack++) {
        size_t i = 0;
        while (i < len && haystack[i] != '\0' &&
               tolower((unsigned char)haystack[i]) == tolower((unsigned char)needle[i]))
            i++;
        if (i == len)
            return 1;
    }
    return len == 0;
}

/* Finds sep in [s, end); returns its position or end. */
static const char *find_sep(const char *s, const char *end, const char *sep)
{
    size_t n = strlen(sep);
    for (; s + n <= end; s++)
        if (memcmp(s, sep, n) == 0)
            return s;
    return end;
}

/* True if name contains every non-empty term of the " and "-separated group [s, end). */
static int group_matches(const char *name, const char *s, const char *end)
{
    int terms = 0;

    while (s <= end) {
        const char *stop = find_sep(s, end, " and ");
        const char *a = s, *b = stop;

        while (a < b && isspace((unsigned char)*a)) a++;
        while (b > a && isspace((unsigned char)b[-1])) b--;
        if (b > a) {
            if (!contains_ci(name, a, (size_t)(b - a)))
                return 0;
            terms++;
        }
        if (stop == end)
            break;
        s = stop + 5;
    }
    return terms > 0;
}

/* True if name matches any " or "-separated group of the query. */
static int query_matches(const char *name, const char *query)
{
    const char *end = query + strlen(query);
    const char *s = query;

    for (;;) {
        const char *stop = find_sep(s, end, " or ");
        if (group_matches(name, s, stop))
            return 1;
        if (stop == end)
            return 0;
        s = stop + 4;
    }
}

/* GetFeatureSearchData: out[0] = malloc'd XML listing, in table order, the menu commands whose
   names match the boolean word query args ("a and b or c"); a NULL or empty query matches
   nothing. Returns 1 (0 only if memory runs out). */
EXPORT int GetFeatureSearchData(char **out, const char *args)
{
    static const char open_tag[] = "<MenuItems>", close_tag[] = "</MenuItems>";
    size_t cap = sizeof open_tag + sizeof close_tag, len;
    char *xml;
    size_t i;

    if (out == NULL)
        return 0;
    for (i = 0; i < MENU_COUNT; i++)
        cap += 128 + strlen(menu_table[i].name) + strlen(menu_table[i].info);
    if ((xml = malloc(cap)) == NULL)
        return 0;
    len = (size_t)sprintf(xml, "%s", open_tag);
    for (i = 0; args != NULL && *args != '\0' && i < MENU_COUNT; i++) {
        const struct menu_command *m = &menu_table[i];
        if (query_matches(m->name, args))
            len += (size_t)sprintf(xml + len,
                "<MenuItem Id=\"%d\" Name=\"%s\" Info=\"%s\" IsAvailable=\"%d\" CanLaunch=\"%d\" Weight=\"%d\"/>",
                m->id, m->name, m->info, m->available, m->can_launch, m->weight);
    }
    strcpy(xml + len, close_tag);
    out[0] = xml;
    return 1;
}
