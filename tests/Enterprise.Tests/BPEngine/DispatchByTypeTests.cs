using System;
using JALREVIK.BPMSuite.Services.EvdGenerator;
using Xunit;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// 057 EvdGenerator.Engine.Process: a command is dispatched by its type, ACTDUE queued for the
    /// event processor (EVD_CG_AddCommand on the connection), the others dispatched at once
    /// through their conditions.
    /// </summary>
    public class DispatchByTypeTests
    {
        private const string Source = "<SourceData><SourceType>BPE</SourceType><BPE><PngId>1</PngId><PngInsId>10</PngInsId></BPE></SourceData>";

        // A condition in a language the dispatcher does not evaluate is false: nothing dispatched.
        private const string Conditions =
            "<DispatchersConditions><DispatcherCondition><EvalCode Language=\"JScript\">x</EvalCode>" +
            "<Dispatchers><Dispatcher><DispatcherType>NTF</DispatcherType><FreeDefinition/></Dispatcher></Dispatchers>" +
            "</DispatcherCondition></DispatchersConditions>";

        // Not a connection string: any use of the connection fails at once, without a server.
        private const string NoDatabase = "Not a connection string";

        [Theory]
        [InlineData("ACTDUE")]
        [InlineData("actdue")]
        public void A_due_command_is_queued_on_the_connection(string cmdType)
        {
            Assert.Throws<ArgumentException>(() => Engine.Process(Source, cmdType, Conditions, "usr", NoDatabase));
        }

        [Theory]
        [InlineData("ACTINIT")]
        [InlineData("ACTEND")]
        [InlineData("sttaddtoken")]
        [InlineData("PROINIT")]
        [InlineData("DISPDUE")]
        [InlineData("RBT")]
        [InlineData("UNKNOWN")]
        public void Other_commands_are_not_queued_and_dispatch_only_on_true_conditions(string cmdType)
        {
            Engine.Process(Source, cmdType, Conditions, "usr", NoDatabase);
        }

        [Theory]
        [InlineData(null, "ACTINIT", Conditions, "usr")]
        [InlineData(Source, " ", Conditions, "usr")]
        [InlineData(Source, "ACTINIT", "", "usr")]
        [InlineData(Source, "ACTINIT", Conditions, null)]
        public void A_command_without_source_type_conditions_or_user_is_refused(string source, string cmdType, string conditions, string usrId)
        {
            Assert.Throws<Exception>(() => Engine.Process(source, cmdType, conditions, usrId, NoDatabase));
        }
    }
}
