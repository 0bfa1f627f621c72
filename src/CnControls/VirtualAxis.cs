namespace CnControls
{
    /// <summary>
    ///     Virtual input axis identified by its name.
    /// </summary>
    public class VirtualAxis
    {
        /// <summary>
        ///     Constructor.
        ///     Builds a virtual axis with the specified name.
        /// </summary>
        /// <param name="name">Name.</param>
        public VirtualAxis(string name) { Name = name; }

        // -- PROPERTIES --------------------------------------------------------

        /// <summary>
        ///     Gets or sets the name of this <see cref="VirtualAxis" />
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Current Value of this Virtual Axis
        /// </summary>
        public float Value { get; set; }
    }
}
