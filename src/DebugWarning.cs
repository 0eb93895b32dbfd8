namespace LanmeLin{
    /// <summary>
    /// Custom debug warning class used for debugging/commenting a particular piece of code.
    /// Used for labelling code that might not be released in a debug build.
    /// </summary>
    public static class DebugWarning{
        /// <summary>
        /// Ie a reminder to check this code if there is an error. Useful if you're testing in debug,
        /// and not sure if this code will be run in release, or cannot debug it.
        /// </summary>
        public static void CheckThisCode(){
        }

        /// <summary>
        /// Helper function so i don't need to remember the "0 == valueToCheck" syntax
        /// </summary>
        public static void IsNull(object valueToCheck){
        }
    }
}
