/*
 * Runs the three repositories against the SQLite file named by the first argument. It logs the
 * file named by the second argument and stores the run time, then inserts leads from the remaining
 * name:phone arguments, skipping phones already stored. Last, it queues a call for each pending
 * lead and lists the calls awaiting a status check.
 */
using HIS.Cloud.Repo.Repository;
using HIS.DBConnect;
using HIS.DBConnect.Entities.CRMModule;
using HIS.DBConnect.Entities.ExternalDataModule;
using Microsoft.EntityFrameworkCore;

using var context = new HISDBConnect(new DbContextOptionsBuilder<HISDBConnect>().UseSqlite($"Data Source={args[0]}").Options);
// EnsureCreatedAsync returns true only when it has just built the database, so the lookup rows are
// seeded once.
if (await context.Database.EnsureCreatedAsync())
{
    context.CrmLeadStatuses.Add(new LeadStatus { Id = Guid.NewGuid(), StatusName = "New", IsActive = true });
    context.CrmLeadSources.Add(new LeadSource { Id = Guid.NewGuid(), SourceName = "Social Media", IsActive = true });
    await context.SaveChangesAsync();
}

var jobs = new JobRepository(context);
Console.WriteLine($"Last run time: {(await jobs.GetLastRunTimeAsync())?.ToString("o") ?? "none"}");
if (await jobs.IsFileAlreadyProcessedAsync(args[1]))
{
    Console.WriteLine($"{args[1]} is already processed");
}
else
{
    await jobs.InsertFileLogsAsync(new List<BlobFileLogs> { new BlobFileLogs { FileName = args[1] } });
    Console.WriteLine($"{args[1]} logged");
}
await jobs.UpdateLastRunTimeAsync(DateTime.UtcNow);

var leads = new LeadRepository(context);
Console.WriteLine($"New status: {await leads.GetLeadStatusIdAsync()}");
Console.WriteLine($"Social Media source: {await leads.GetLeadSourceIdSocialMediaAsync()}");
// Split with a count of 2 keeps later colons in the phone, so Ann:111:2 gives Ann and 111:2.
var given = args.Skip(2).Select(x => x.Split(':', 2)).ToList();
var existing = await leads.GetExistingMobilesAsync(given.Select(x => x[1]).ToList());
// Given Ann:111 and Bob:222 with 222 already stored, only Ann is inserted and 222 is printed as
// skipped.
var inserted = given.Where(x => !existing.Contains(x[1]))
    .Select(x => new Lead { Id = Guid.NewGuid(), FirstName = x[0], Phone = x[1], IsActive = true, CreatedOn = DateTime.UtcNow })
    .ToList();
await leads.InsertLeadsAsync(inserted);
Console.WriteLine($"Inserted: {string.Join(", ", inserted.Select(x => x.Phone))}");
Console.WriteLine($"Skipped: {string.Join(", ", existing)}");

var voice = new VoiceAiAgentRepository(context);
foreach (var lead in await voice.GetPendingLeadsAsync())
{
    Console.WriteLine($"Pending: {lead.FirstName} {lead.Phone}");
    // The N format gives a non-empty 32-hex-digit sid, so these queued calls can show up in the
    // status check below.
    await voice.AddLeadVoiceAiAgentAsync(lead.Id, Guid.NewGuid().ToString("N"), "QUEUED", "");
}
await voice.UpdateSyncTimeAsync();
foreach (var call in await voice.GetLeadsForStatusCheckAsync())
{
    Console.WriteLine($"Awaiting status check: {call.CallSid} {call.Status}");
}
