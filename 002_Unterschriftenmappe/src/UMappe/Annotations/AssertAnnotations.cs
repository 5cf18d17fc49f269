namespace UMappe.Annotations
{
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to true.
        /// <example><code>[AssertionCondition(AssertionConditionType.IS_TRUE)] public bool Foo { get { return true; } }</code></example>
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to false.
        /// <example><code>[AssertionCondition(AssertionConditionType.IS_FALSE)] public bool Foo { get { return false; } }</code></example>
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to null value.
        /// <example><code>[AssertionCondition(AssertionConditionType.IS_NULL)] public object Foo { get { return null; } }</code></example>
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to not null value.
        /// <example><code>[AssertionCondition(AssertionConditionType.IS_NOT_NULL)] public object Foo { get { return null; } }</code></example>
        /// </summary>
        IS_NOT_NULL = 3
    }
}
