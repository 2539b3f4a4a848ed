/*
 * Holds Serilog output templates as compile-time constants: a compact and a verbose debug layout
 * for unit tests, and the same pair for integration tests.
 */
namespace Jalnovik.TestTools
{
    // https://github.com/serilog/serilog/wiki/Formatting-Output

    internal static class SerilogLogTemplates
    {
        /// <summary>
        /// Prints milliseconds time, the three-letter uppercase level, test name and trace id, then
        /// the message with strings unquoted (lj) and leftover properties as JSON, with any
        /// exception on its own line.
        /// </summary>
        public const string UnitTestLogTemplate =
            "{Timestamp:HH:mm:ss.fff} [{Level:u3}] [Test:{TestName}] [Trace:{TraceId}] {Message:lj} {Properties:j}" +
            "{NewLine}{Exception}{NewLine}";

        /// <summary>
        /// Adds date with offset, source context, machine, thread, test class, run and span ids,
        /// and puts message, scope, properties and exception on separate labelled lines.
        /// </summary>
        public const string UnitTestDebugLogTemplate =
            "{Timestamp:yyyy-MM-dd HH:mm:ss.ffff zzz} [{Level:u3}] ({SourceContext}) " +
            "[Machine:{MachineName}] [Thread:{ThreadId}] " +
            "[Test:{TestClass}.{TestName}] [Run:{TestRunId}] " +
            "[Event:{EventId}] [Trace:{TraceId}] [Span:{SpanId}] [Parent:{ParentId}] [Elapsed:{ElapsedMs} ms] " +
            "{NewLine}Message: {Message:lj}" +
            "{NewLine}LoggerScope: {Scope}" +
            "{NewLine}Properties: {Properties:j}" +
            "{NewLine}Exception: {Exception}" +
            "{NewLine}";


        /// <summary>
        /// Shows SourceContext where the unit test form shows the test name.
        /// </summary>
        public const string IntegrationTestLogTemplate =
            "{Timestamp:HH:mm:ss.fff} [{Level:u3}] ({SourceContext}) [Trace:{TraceId}] {Message:lj} {Properties:j}" +
            "{NewLine}{Exception}{NewLine}";

        /// <summary>
        /// Matches the unit test debug form without its test class, name and run fields.
        /// </summary>
        public const string IntegrationTestDebugLogTemplate =
            "{Timestamp:yyyy-MM-dd HH:mm:ss.ffff zzz} [{Level:u3}] ({SourceContext}) " +
            "[Machine:{MachineName}] [Thread:{ThreadId}] " +
            "[Event:{EventId}] [Trace:{TraceId}] [Span:{SpanId}] [Parent:{ParentId}] [Elapsed:{ElapsedMs} ms] " +
            "{NewLine}Message: {Message:lj}" +
            "{NewLine}LoggerScope: {Scope}" +
            "{NewLine}Properties: {Properties:j}" +
            "{NewLine}Exception: {Exception}" +
            "{NewLine}";
    }
}
