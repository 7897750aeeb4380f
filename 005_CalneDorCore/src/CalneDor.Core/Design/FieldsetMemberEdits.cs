/*
 * Holds the editable members of one fieldset, ordered by Sequence. The parent fetches it by
 * fieldset id, and each returned DTO becomes a FieldsetMemberEdit appended with change events
 * paused. New members get the Sequence after the highest, the two move methods trade positions
 * with a neighbour, and the hiding GetEnumerator hands members out sorted.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class FieldsetMemberEdits : BusinessListBase<FieldsetMemberEdits, FieldsetMemberEdit>
  {
    #region BusinessMethods
    /// <summary>
    /// Finds the member with the largest Sequence below this one and gives it this member's old
    /// slot plus one. Example: with sequences 1, 2 and 3, moving the member at 3 sets the one at 2
    /// to 3 and this member to 2. With no lower member nothing changes.
    /// </summary>
    public void DecreaseFieldsetMemberSequence(FieldsetMemberEdit fieldsetMember)
    {
      var preceedingFieldsetMember = this.OrderBy(fe => fe.Sequence).LastOrDefault(fe =>
        fe.Sequence < fieldsetMember.Sequence);

      if (preceedingFieldsetMember != null)
      {
        var tmp = preceedingFieldsetMember.Sequence;
        preceedingFieldsetMember.Sequence = tmp + 1;
        fieldsetMember.Sequence = tmp;
      }
    }

    /// <summary>
    /// Swaps Sequence with the member having the smallest Sequence above this one; with none above,
    /// nothing changes.
    /// </summary>
    public void IncreaseFieldsetMemberSequence(FieldsetMemberEdit fieldsetMember)
    {
      var trailingFieldsetMember = this.OrderBy(fe => fe.Sequence).FirstOrDefault(fe =>
        fe.Sequence > fieldsetMember.Sequence);

      if (trailingFieldsetMember != null)
      {
        var tmp = trailingFieldsetMember.Sequence;
        trailingFieldsetMember.Sequence = fieldsetMember.Sequence;
        fieldsetMember.Sequence = tmp;
      }
    }
    #endregion
    #region Overrides
    protected override FieldsetMemberEdit AddNewCore()
    {
      var maxSequence = 0;

      var newFieldsetMember = base.AddNewCore();

      // base.AddNewCore has already added the new member with Sequence 0, so alone it makes Count
      // 1 and gets 1; beside existing 1 and 2 the maximum is 2 and it gets 3.
      if (Items.Count > 1)
        maxSequence = Items.Max(f => f.Sequence);

      newFieldsetMember.Sequence = maxSequence + 1;
      return newFieldsetMember;
    }
    /// <summary>
    /// Hides rather than overrides the base enumerator, so only code typed as FieldsetMemberEdits
    /// sees sorted order; access through IEnumerable gets plain list order.
    /// </summary>
    public new IEnumerator<FieldsetMemberEdit> GetEnumerator()
    {
      return this.OrderBy(item => item.Sequence).GetEnumerator();
    }
    #endregion
    #region Constructor

    private FieldsetMemberEdits()
    {
      // Prevent direct creation
    }

    #endregion
    #region DataPortal

    [FetchChild]
#pragma warning disable CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IFieldsetMemberRepository repository)
#pragma warning restore CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var data = await repository.FetchListAsync(parentId);
      await LoadObjectsAsync(data);
    }
    #endregion

    #region Helper methods
    private async Task LoadObjectsAsync(IList<FieldsetMemberDTO> items)
    {
      var raiseEvents = RaiseListChangedEvents;

      RaiseListChangedEvents = false;

      foreach (var item in items)
      {
        var child = await DataPortal.FetchChildAsync<FieldsetMemberEdit>(item);
        Add(child);
      }
      RaiseListChangedEvents = raiseEvents;
    }
    #endregion
  }
}
