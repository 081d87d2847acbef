using System.Collections.Generic;
using DynamicExpresso;

namespace NewLogic.eval {
    public static class EvalUtils {
        /// <summary>
        /// Evaluates a C#-like boolean expression over the named variables.
        /// </summary>
        public static bool EvalExpression(string expression, Dictionary<string, object> variables) {
            var interpreter = new Interpreter();
            foreach (var variable in variables) {
                interpreter.SetVariable(variable.Key, variable.Value);
            }
            return interpreter.Eval<bool>(expression);
        }
    }
}
