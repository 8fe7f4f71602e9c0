/*
 * Declares two clone builder modes, individual and group, valued 0 and 1.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

namespace FluffyUnderware.Curvy.Legacy
{
    #region ### Enums ###
    public enum SplinePathCloneBuilderMode
    {
        CloneIndividual = 0,
        CloneGroup = 1,
    }
    #endregion

}
