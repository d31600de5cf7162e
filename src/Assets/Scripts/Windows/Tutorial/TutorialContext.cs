using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Tutorial
{
    /// <summary>
    /// The context of the current operation
    /// </summary>
    /// <param name="Task">The current tutorial task</param>
    /// <param name="Controller">This is the controller to which this context is destined to</param>
    /// <param name="ObjectsPositions">The positions of each one of the interactible objects NOT relative</param>
    /// <param name="ReactOnClick">Should this task be addressed when the user clicks the window itself or not?</param>
    internal class TutorialContext
    {
        public TutorialTask Task;
        public List<Vector2> ObjectsPositions;
        public object Controller;
        public bool ReactOnClick;
        public object ParamObject;

        public TutorialContext(TutorialTask givenTask, List<Vector2> objectsPositions, object controller, bool reactOnClick, object paramObject)
        {
            Task = givenTask;
            ObjectsPositions = objectsPositions;
            Controller = controller;
            ReactOnClick = reactOnClick;
            ParamObject = paramObject;
        }

        public TutorialContext(TutorialTask givenTask, List<Vector2> objectsPositions, object controller, bool reactOnClick)
        {
            Task = givenTask;
            ObjectsPositions = objectsPositions;
            Controller = controller;
            ReactOnClick = reactOnClick;
        }

        public TutorialContext(TutorialTask givenTask, List<Vector2> objectsPositions)
        {
            Task = givenTask;
            ObjectsPositions = objectsPositions;
        }
    }
}
