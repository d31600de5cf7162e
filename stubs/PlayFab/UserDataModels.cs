// Stand-in for the PlayFab SDK (PlayFab.ClientModels): the requests and results of user data and cloud script calls.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
    }

    public class UpdateUserDataResult
    {
    }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class ExecuteCloudScriptResult
    {
        public string FunctionName;
        public object FunctionResult;
    }
}
