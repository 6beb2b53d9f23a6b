using System;

namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
    /// <summary>
    /// This is to keep track of different test steps that we execute.
    /// </summary>
    [FlagsAttribute]
    public enum TestConditionEnum
    {
        /// <summary>
        /// Flag values are distinct powers of two, so steps can be combined with bitwise OR; any
        /// new member needs the next power, 8.
        /// </summary>
        I = 1,
        U = 2,
        D = 4
    }
}
