/*
 * Declares a view model that has no fields and only an empty parameterless constructor.
 */
using Tiny.UIFrame;
using UnityEngine;

public class BuildLevelUpPopModel : ViewModelBase
{
    public BuildLevelUpPopModel()
    {
    }
}
