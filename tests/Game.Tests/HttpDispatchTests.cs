/*
 * Exercises reply dispatch without a running game. Dispatch parses a JSON array body and passes
 * element 0's text as the handler name and element 1 as its data to
 * HttpWWWDecodeHandler.SP.Decode. The tests use shared singletons (CacheManager.SP,
 * TaskManager.SP), so each sets the fields it reads first.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

// The reply dispatch as GameAppCs.Post drives it: the body is parsed and [0] / [1] go to HttpWWWDecodeHandler.SP.Decode.
public class HttpDispatchTests
{
    static void Dispatch(string body)
    {
        JsonData backData = JsonMapper.ToObject(body);
        HttpWWWDecodeHandler.SP.Decode(backData[0].ToString(), backData[1]);
    }

    [Fact]
    public void ReplyGoesToTheSystemDecoderMethodOfItsName()
    {
        TaskItems main = CacheManager.SP.taskVo.mainTask;
        main.taskcode = 31;
        main.process = "0";
        main.isOver = 0;

        // process "4" replaces "0", and status "0" leaves isOver at 0.
        Dispatch("[\"addTaskProcess\",{\"taskcode\":\"31\",\"process\":\"4\",\"status\":\"0\"}]");

        Assert.Equal("4", main.process);
        Assert.Equal(0, main.isOver);
    }

    [Fact]
    public void ErrorReplyGoesToTheErrorDecoder()
    {
        EngineHost.Reset();
        // The scene is reset and a fresh GameApp object with GameAppCs is added before the error
        // is dispatched.
        new GameObject("GameApp").AddComponent<GameAppCs>();
        List<string> logs = new List<string>();
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);

        Dispatch("[\"ErrorProc\",1000]");

        // The error decoder's log line for code 1000 is caught through the logMessageReceived
        // hook.
        Assert.Contains("错误码=======>1000", logs);
    }

    [Fact]
    public void CompletedTaskCountSkipsAMissingMainTask()
    {
        TaskVo vo = CacheManager.SP.taskVo;
        vo.index = 0;
        vo.mainTask.isOver = 1;
        vo.rndTask.Clear();
        vo.rndTask.Add(new TaskItems { isOver = 1 });
        vo.rndTask.Add(new TaskItems { isOver = 0 });

        // With index 0 the main task counts: the main task plus one finished rndTask makes 2. With
        // index −1 it is skipped, leaving 1.
        Assert.Equal(2, TaskManager.SP.GetCompleteTaskCount());
        Assert.True(TaskManager.SP.JudgeIsCompelet(1));
        Assert.False(TaskManager.SP.JudgeIsCompelet(2));

        vo.index = -1;
        Assert.Equal(1, TaskManager.SP.GetCompleteTaskCount());
        // rndTask is cleared so the shared TaskVo does not carry these items into other tests.
        vo.rndTask.Clear();
    }
}
