#region


#endregion
