/*
 * A trigger parameter that carries no data and returns itself as its Parameter.
 */
using UnityEngine;

public class EmptyParameter : BaseObject<EmptyParameter>
{
    public override EmptyParameter Parameter
    {
        get
        {
            return this;
        }
    }
}
