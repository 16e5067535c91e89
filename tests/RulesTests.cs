using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    [Fact]
    public void RecordTime_carries_seconds_into_minutes_hours_and_days()
    {
        Env.Fresh();
        _Data data = new GameObject("Data").AddComponent<_Data>();
        data._RecordTime(30f);
        data._RecordTime(95f);
        Assert.Equal(2, data.TotalTime_Min);
        Assert.Equal(5f, data.TotalTime_Sec, 3);
        data._RecordTime(23 * 3600f + 58 * 60f);
        Assert.Equal((1, 0, 0), (data.TotalTime_Day, data.TotalTime_Hour, data.TotalTime_Min));
        Assert.Equal(86400 + 5, data._GetTotalTime_inSec());
        Assert.Equal(1, PlayerPrefs.GetInt("TotalTime_Day"));
    }
}
