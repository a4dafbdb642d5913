namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.DomainModel.Joins
{
    /// <summary>
    /// What settings a join type has: blocking (it has flat members, laid as blocks) and a side
    /// distance (it has members across the wall, set off from the side stud).
    /// </summary>
    public class JoinTypeInfo
    {
        public JoinTypeInfo(bool isBlocking, bool isDistance)
        {
            IsBlocking = isBlocking;
            IsDistance = isDistance;
        }

        public bool IsBlocking { get; }

        public bool IsDistance { get; }

        /// <summary>
        /// Set for a V (angled) join, whose side studs are set off whatever the end type.
        /// </summary>
        public bool IsVJoin { get; set; }
    }
}
