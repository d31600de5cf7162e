// Stand-in for the PlayFab SDK (PlayFab.ClientModels): the request and result of the title data call.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class GetTitleDataRequest
    {
        public List<string> Keys;
    }

    public class GetTitleDataResult
    {
        public Dictionary<string, string> Data;
    }
}
