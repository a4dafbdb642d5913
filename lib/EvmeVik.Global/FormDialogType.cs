namespace EvmeVik.Global
{
    /// <summary>
    /// How a tool form is shown and how its changes reach the document: as a dialog, modeless, in
    /// one transaction group, or through an external event request.
    /// </summary>
    public enum FormDialogType
    {
        NormalDialog,
        Dialog,
        Modeless,
        BasedOnTransactionGroup,
        ExternalEventRequest
    }
}
