/*
 * Declares parameter kinds: none, a date, or a date and time.
 */
using FirebirdSql.Data.FirebirdClient;

namespace WelsaTix
{
    public enum TypeParams { prNone = 0, prDate, prDateTime };
}
