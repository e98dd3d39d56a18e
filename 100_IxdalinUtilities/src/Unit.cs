namespace Ixdalin.Utilities
{
    /// <summary>
    /// F#-like Unit type to be used in generic type instantiation, e.g. in functional contexts or for Task&lt;Unit&gt;.
    /// It is just an empty representation without any value.
    /// 
    /// Unit can be used to have a Task that doesn't return anything, e.g. Task&lt;Unit&gt; can be used for a task
    /// that has a return statement that just "returns".
    /// </summary>
    public readonly struct Unit
    {
        /// <summary>
        /// All Unit values share the same hash code.
        /// </summary>
        /// <returns>0</returns>
        public override int GetHashCode() => 0;

        /// <summary>
        /// ToString. 
        /// </summary>
        /// <returns>"()"</returns>
        public override string ToString() => $"()";
    }
}
