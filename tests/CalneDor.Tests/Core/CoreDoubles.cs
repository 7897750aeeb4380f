/*
 * An in-memory double for the five repository interfaces, handed to the data portal through Use.
 * Each insert, update and delete appends a line to Log, which tests compare to exact sequences.
 * Inserts take ids from one counter shared by all tables. Language writes throw
 * NotSupportedException, and each language list fetch is counted so tests can tell whether the
 * repository was reached.
 */
using CalneDor.Blazor;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Languages.DataAccess;
using Csla.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.Tests.Core;

/// <summary>Keeps data structures, their fields, fieldsets and members, and languages in memory, logging each write.</summary>
internal sealed class CoreStore : IDataStructureRepository, IFieldRepository, IFieldsetRepository, IFieldsetMemberRepository, ILanguageRepository
{
	/// <summary>
	/// Shared by every table and pre-incremented, so the first id given out is 101 whichever table
	/// receives the first insert.
	/// </summary>
	private int _nextId = 100;
	public readonly List<string> Log = new();
	public readonly List<DataStructureDTO> DataStructures = new();
	public readonly List<FieldDTO> Fields = new();
	public readonly List<FieldsetDTO> Fieldsets = new();
	public readonly List<FieldsetMemberDTO> Members = new();
	/// <summary>
	/// Holds a single seeded language, C# with code "CS".
	/// </summary>
	public readonly List<LanguageDTO> Languages = new() { new LanguageDTO { LanguageId = 1, LanguageCode = "CS", LanguageName = "C#" } };
	/// <summary>
	/// Incremented only after the delay in FetchListAsync, so a refused or cached fetch leaves it
	/// unchanged.
	/// </summary>
	public int LanguageFetches;

	/// <summary>Hands a provider with this store to the data portal, as the program's start does, and signs the local user in.</summary>
	public CoreStore Use()
	{
		// All five interfaces are registered to this same instance, so every repository sees the
		// same lists and log.
		new ServiceCollection()
			.AddSingleton<IDataStructureRepository>(this)
			.AddSingleton<IFieldRepository>(this)
			.AddSingleton<IFieldsetRepository>(this)
			.AddSingleton<IFieldsetMemberRepository>(this)
			.AddSingleton<ILanguageRepository>(this)
			.BuildServiceProvider()
			.UseCsla();
		LocalUserSignIn.SignIn();
		return this;
	}

	/// <summary>
	/// Logs first, then adds the row only when the list doesn't already hold it, so writing an
	/// instance that is already stored doesn't add it twice.
	/// </summary>
	private T Write<T>(string entry, List<T> table, T row)
	{
		Log.Add(entry);
		if (!table.Contains(row))
			table.Add(row);
		return row;
	}

	/// <summary>
	/// Logs the delete even when no row matches, so the log records every delete call.
	/// </summary>
	private void Delete<T>(string entry, List<T> table, Predicate<T> row)
	{
		Log.Add(entry);
		table.RemoveAll(row);
	}

	/// <summary>
	/// Copies the rows into a new list, so callers cannot change the store's tables through the
	/// result.
	/// </summary>
	private static Task<IList<T>> List<T>(IEnumerable<T> rows) => Task.FromResult<IList<T>>(rows.ToList());

	Task<IList<DataStructureDTO>> IDataStructureRepository.FetchListAsync(int designVersionId) => List(DataStructures.Where(d => d.DesignVersionId == designVersionId));
	/// <summary>
	/// Single throws when no row has that id.
	/// </summary>
	Task<DataStructureDTO> IDataStructureRepository.FetchAsync(int dataStructureId) => Task.FromResult(DataStructures.Single(d => d.DataStructureId == dataStructureId));

	async Task<DataStructureDTO> IDataStructureRepository.InsertAsync(DataStructureDTO data)
	{
		// Yielding makes the insert finish asynchronously rather than synchronously.
		await Task.Yield();
		// The id is set on the caller's DTO before it is stored, so the returned row carries it.
		data.DataStructureId = ++_nextId;
		return Write($"insert data structure {data.DataStructureName}", DataStructures, data);
	}

	async Task<DataStructureDTO> IDataStructureRepository.UpdateAsync(DataStructureDTO data)
	{
		await Task.Yield();
		// The row with the same id is removed first, so the update replaces it rather than adding
		// a second row.
		DataStructures.RemoveAll(d => d.DataStructureId == data.DataStructureId);
		return Write($"update data structure {data.DataStructureName}", DataStructures, data);
	}

	Task IDataStructureRepository.DeleteAsync(int dataStructureId)
	{
		Delete($"delete data structure {dataStructureId}", DataStructures, d => d.DataStructureId == dataStructureId);
		return Task.CompletedTask;
	}

	Task<IList<FieldDTO>> IFieldRepository.FetchListAsync(int dataStructureId) => List(Fields.Where(f => f.DataStructureId == dataStructureId));
	FieldDTO IFieldRepository.Insert(FieldDTO data) { data.FieldId = ++_nextId; return Write($"insert field {data.FieldName}", Fields, data); }
	FieldDTO IFieldRepository.Update(FieldDTO data) => Write($"update field {data.FieldName}", Fields, data);
	void IFieldRepository.Delete(int fieldId) => Delete($"delete field {fieldId}", Fields, f => f.FieldId == fieldId);

	Task<IList<FieldsetDTO>> IFieldsetRepository.FetchListAsync(int dataStructureId) => List(Fieldsets.Where(f => f.DataStructureId == dataStructureId));
	FieldsetDTO IFieldsetRepository.Insert(FieldsetDTO data) { data.FieldsetId = ++_nextId; return Write($"insert fieldset {data.FieldsetName}", Fieldsets, data); }
	FieldsetDTO IFieldsetRepository.Update(FieldsetDTO data) => Write($"update fieldset {data.FieldsetName}", Fieldsets, data);
	void IFieldsetRepository.Delete(int fieldsetId) => Delete($"delete fieldset {fieldsetId}", Fieldsets, f => f.FieldsetId == fieldsetId);

	Task<IList<FieldsetMemberDTO>> IFieldsetMemberRepository.FetchListAsync(int fieldsetId) => List(Members.Where(m => m.FieldsetId == fieldsetId));
	FieldsetMemberDTO IFieldsetMemberRepository.Insert(FieldsetMemberDTO data) { data.FieldsetMemberId = ++_nextId; return Write($"insert member of field {data.FieldId}", Members, data); }
	FieldsetMemberDTO IFieldsetMemberRepository.Update(FieldsetMemberDTO data) => Write($"update member of field {data.FieldId}", Members, data);
	void IFieldsetMemberRepository.Delete(int fieldsetMemberId) => Delete($"delete member {fieldsetMemberId}", Members, m => m.FieldsetMemberId == fieldsetMemberId);

	async Task<IList<LanguageDTO>> ILanguageRepository.FetchListAsync()
	{
		// The short delay makes each fetch complete asynchronously before it is counted.
		await Task.Delay(10);
		LanguageFetches++;
		return Languages.ToList();
	}

	Task<LanguageDTO> ILanguageRepository.FetchAsync(int languageId) => Task.FromResult(Languages.Single(l => l.LanguageId == languageId));
	/// <summary>
	/// Language writes throw NotSupportedException.
	/// </summary>
	Task<LanguageDTO> ILanguageRepository.InsertAsync(LanguageDTO data) => throw new NotSupportedException();
	Task<LanguageDTO> ILanguageRepository.UpdateAsync(LanguageDTO data) => throw new NotSupportedException();
	Task ILanguageRepository.DeleteAsync(int languageId) => throw new NotSupportedException();
}
