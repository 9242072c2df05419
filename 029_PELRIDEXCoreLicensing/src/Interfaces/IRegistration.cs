namespace PELRIDEX.Core.Licensing.Interfaces
{
   ///<summary>
   /// Interface used to register software, implemented as part of software
   /// that is to be registered
   ///</summary>
   public interface IRegistration
   {
       /// <summary>
       /// Used to return the name of the product being registered. Implemented as a property on the 
       /// assembly implementing this interface
       /// </summary>
       string ProductName { get;}
       /// <summary>
       /// Used to return the version nimber of the product being registered
       /// Implemented as a property on the assembly implementing this interface
       /// </summary>
       string VersionNumber { get;}
       /// <summary>
       /// Used to set/get whether the product using this to register should check for updates
       /// automatically. (NOTE: This is not used. At the moment, 
       /// designed to be for future use)
       /// </summary>
       bool CheckUpdates { get; set;}
       /// <summary>
       /// Used to set/get the kind of registration being attempted on the product
       /// using this interface
       /// </summary>
       RegistrationType RegType { get; set;}
       /// <summary>
       /// Method used to do the actual registration of the software
       /// </summary>
       /// <returns> A boolean indicating whether registration was successful (true == success)
       /// </returns>
       bool Register();
   }

    /// <summary>
    /// Constants used to mark a registration as normal (non-upgrading), update personal
    /// details (while registered), or to upgrade. Used by the UI, for example, where
    /// a different dialog is necessary for each of these registration types
    /// </summary>
    public enum RegistrationType
    {
        /// <summary>
        /// Normal is the first member and so has the value 0. It is therefore what any unassigned
        /// RegistrationType field or property holds, including RegType on a Registration built with
        /// the two-argument constructor.
        /// </summary>
        Normal,
        /// <summary>
        /// The members take implicit values 0, 1 and 2 in declaration order. Inserting or
        /// reordering members changes the numbers behind every value after that point, so code that
        /// stores or compares those numbers would read a different registration kind.
        /// </summary>
        Upgrade,
        UpdateDetails,
        DirtyApp,
        WebInstructionsReg,
        QuickUpgrade,
        SilentInstall
    }
}
