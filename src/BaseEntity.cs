using System;

namespace PubVIP
{
    /// <summary>
    /// Base of the table entities (t_*). No caller uses a member of it.
    /// </summary>
    [Serializable]
    public abstract class BaseEntity
    {
    }
}
