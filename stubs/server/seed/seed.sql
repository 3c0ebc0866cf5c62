-- The server's first data. Every agency gets an office and the same small set of rows, numbered
-- agency * 100 + n: five industries with a job category each, two attributes with their items, five jobs
-- (each in a category and with an item of every attribute), news categories with stories, contact
-- categories with contacts, and one registered, allowed candidate (jane.doe@example.com, password
-- Password1, GUID 00000000-0000-4000-8000-00000000AAAA with the agency's id for AAAA) with a CV and two
-- applications, one of them cancelled.

INSERT INTO Agency (AgencyID, Name, Twitter, JobtypeSetting) VALUES
	(3027, 'Harbour Street Recruitment', 'harbourstreetjobs', 3),
	(3065, 'Advance Contract Payroll', 'advancepayroll', 3),
	(3061, 'Cogent Energy Resourcing', 'cogentenergy', 3),
	(3023, 'Meridian Energy Search', 'meridianenergy', 3),
	(3079, 'Tigerline Recruitment', 'tigerlinejobs', 3),
	(3098, 'Brookfield Care Staffing', 'brookfieldcare', 3),
	(3084, 'Keystone Technical Services', 'keystonetech', 3),
	(3086, 'Snapshot Staffing', 'snapshotstaff', 3),
	(3090, 'Shiftwise Recruitment', 'shiftwisejobs', 3),
	(3004, 'Blueprint Talent', 'blueprinttalent', 3),
	(3032, 'Northern Talent Partners', 'northerntalent', 3),
	(3121, 'Referral Network Recruitment', 'referralnetwork', 3);

INSERT INTO Office (OfficeID, AgencyID, Telephone)
SELECT AgencyID * 100 + 1, AgencyID, '0161 496 0' || substr(AgencyID, 2) FROM Agency;

INSERT INTO Industry (IndustryID, AgencyID, Title)
SELECT AgencyID * 100 + column1, AgencyID, column2 FROM Agency, (VALUES
	(1, 'Oil & Gas'), (2, 'Drilling'), (3, 'Renewables'), (4, 'Power'), (5, 'Smart'));

-- The builds of 3023 and 3079 choose among ten industries: these five have no job category.
INSERT INTO Industry (IndustryID, AgencyID, Title)
SELECT AgencyID * 100 + column1, AgencyID, column2 FROM Agency, (VALUES
	(6, 'Nuclear'), (7, 'Mining'), (8, 'Finance'), (9, 'Marine'), (10, 'Talent')) WHERE AgencyID IN (3023, 3079);

INSERT INTO JobCat (CatID, AgencyID, IndustryID, Title, Date)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column1, column2, strftime('%Y-%m-%d 08:00:00.000', 'now', '-30 days') FROM Agency, (VALUES
	(1, 'Engineering'), (2, 'Rig Crew'), (3, 'Wind & Solar'), (4, 'Electrical'), (5, 'Smart Technology'));

INSERT INTO Attribute (AttributeID, AgencyID, Title)
SELECT AgencyID * 100 + column1, AgencyID, column2 FROM Agency, (VALUES (1, 'Location'), (2, 'Contract'));

INSERT INTO AttributeItem (AttributeItemID, AgencyID, AttributeID, Title)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column2, column3 FROM Agency, (VALUES
	(1, 1, 'London'), (2, 1, 'Aberdeen'), (3, 1, 'Manchester'), (4, 2, 'Permanent'), (5, 2, 'Contract'));

-- n, days since posted, title, body, min and max salary, salary type (1 hour, 2 day, 3 week, 5 year), job
-- type (1 permanent, 2 contract), location, headline, longitude, latitude, hourly min and max.
INSERT INTO Job (JobID, AgencyID, Date, Title, Body, MinSalary, MaxSalary, SalaryType, JobType, Location, Headline, Longitude, Latitude, LocalMin, LocalMax, Reference, CurrCode, Country, Expires)
SELECT AgencyID * 100 + column1, AgencyID, strftime('%Y-%m-%d 09:00:00.000', 'now', '-' || column2 || ' days'), column3, column4, column5, column6, column7, column8, column9, column10, column11, column12, column13, column14,
	'R' || AgencyID || '-' || column1, 'GBP', 'United Kingdom', strftime('%Y-%m-%d 00:00:00.000', 'now', '+90 days') FROM Agency, (VALUES
	(1, 2, 'Mechanical Engineer', '<p>Maintain rotating equipment on a North Sea production platform. Offshore survival certificate needed.</p>', 45000, 55000, 5, 1, 'Aberdeen', 'Permanent offshore role, 2 weeks on 3 off', -2.0943, 57.1497, 23.08, 28.21),
	(2, 5, 'Derrickman', '<p>Experienced derrickman for a semi-submersible drilling rig.</p>', 250, 300, 2, 2, 'North Sea', 'Day rate, six month contract', 1.5, 57.5, 33.33, 40),
	(3, 1, 'Wind Turbine Technician', '<p>Service and repair onshore wind turbines across the North West.</p>', 18, 22, 1, 1, 'Manchester', 'Company van and paid overtime', -2.2426, 53.4808, 18, 22),
	(4, 7, 'Electrical Supervisor', '<p>Lead an electrical team on a substation upgrade.</p>', 600, 700, 3, 2, 'London', 'Weekly rate, twelve week contract', -0.1276, 51.5072, 16, 18.67),
	(5, 3, 'Smart Meter Developer', '<p>Write the software of smart energy meters.</p>', 50000, 65000, 5, 1, 'London', 'Hybrid working', -0.1276, 51.5072, 25.64, 33.33));

INSERT INTO CatJobs (ID, AgencyID, CatID, JobID)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column2, AgencyID * 100 + column3 FROM Agency, (VALUES
	(1, 1, 1), (2, 2, 2), (3, 3, 3), (4, 4, 4), (5, 5, 5), (6, 4, 1));

INSERT INTO AttribJob (ID, AgencyID, AttributeItemID, JobID)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column2, AgencyID * 100 + column3 FROM Agency, (VALUES
	(1, 2, 1), (2, 4, 1), (3, 2, 2), (4, 5, 2), (5, 3, 3), (6, 4, 3), (7, 1, 4), (8, 5, 4), (9, 1, 5), (10, 4, 5));

INSERT INTO NewCat (CatID, AgencyID, Title, Date)
SELECT AgencyID * 100 + column1, AgencyID, column2, strftime('%Y-%m-%d 08:00:00.000', 'now', '-' || column3 || ' days') FROM Agency, (VALUES
	(1, 'General', 20), (2, 'Oil & Gas News', 15), (3, 'Offers', 10));

-- n, category, title, body, days since posted, Interested.
INSERT INTO NewStory (StoryID, AgencyID, CatID, Title, Body, Date, Interested)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column2, column3, column4, strftime('%Y-%m-%d 10:00:00.000', 'now', '-' || column5 || ' days'), column6 FROM Agency, (VALUES
	(1, 1, 'New office in Aberdeen', '<p>Our Aberdeen office opens on Monday: call in and meet the team.</p>', 4, 0),
	(2, 1, 'Summer shutdown work', '<p>We need contractors for the summer shutdowns. Press Interested and we will call you.</p>', 2, 1),
	(3, 2, 'North Sea outlook', '<p>Drilling activity is rising again this year.</p>', 6, 0),
	(4, 3, 'Refer a friend bonus', '<p>Refer a friend who starts work with us and receive a bonus.</p>', 1, 1));

INSERT INTO ContactCat (CatID, AgencyID, Title, Date)
SELECT AgencyID * 100 + column1, AgencyID, column2, strftime('%Y-%m-%d 08:00:00.000', 'now', '-' || column3 || ' days') FROM Agency, (VALUES
	(1, 'General-Contact Us', 10), (2, 'General-Refer and Follow', 9), (3, 'Our Divisions', 8), (4, '_Internal', 7), (5, '_Save Wild Tigers', 6));

-- n, category, title, body ($name and $twitter stand for the agency's), days since posted, CallMe.
INSERT INTO Contact (ContactID, AgencyID, CatID, Title, Body, Date, CallMe)
SELECT AgencyID * 100 + column1, AgencyID, AgencyID * 100 + column2, column3, replace(replace(column4, '$name', Name), '$twitter', Twitter), strftime('%Y-%m-%d 08:00:00.000', 'now', '-' || column5 || ' days'), column6 FROM Agency, (VALUES
	(1, 1, 'Head Office', '<p>$name, 1 Harbour Street, Manchester M1 1AA.</p><p><a href="mailto:info@jobsapp.example">info@jobsapp.example</a></p>', 10, 1),
	(2, 1, 'Timesheets', '<p>Send your signed timesheet by Friday noon to <a href="mailto:timesheets@jobsapp.example">timesheets@jobsapp.example</a>.</p>', 9, 0),
	(3, 2, 'Follow Us', '<p>Follow $name on <a href="https://twitter.com/$twitter">Twitter</a>.</p>', 8, 0),
	(4, 2, 'Refer a Candidate', '<p>Know someone looking for work? <a href="http://www.prilara.co.uk/#candrefer">Refer them to us</a>.</p>', 7, 0),
	(5, 2, 'Refer a Friend', '<p>Tell us about a friend who would like to work with us: <a href="http://www.prilara.co.uk/#candrefer">refer a friend</a>.</p>', 7, 0),
	(6, 2, 'Refer a Colleague', '<p>Working with someone good? <a href="http://www.prilara.co.uk/#candrefer">Refer a colleague</a>.</p>', 7, 0),
	(7, 3, 'Energy Division', '<p>Engineers and crews for oil, gas, drilling and renewables.</p>', 6, 1),
	(8, 4, 'Company Brochure', 'hpdf-http://www.jobsapp.example/brochure.pdf-hpdf', 5, 0),
	(9, 4, '_CVHelp_A', '<p>Add your CV from your phone, from Dropbox or from LinkedIn. Two pages are enough.</p>', 4, 0),
	(10, 5, 'Save Wild Tigers', '<p>Every placement we make helps to protect wild tigers.</p>', 3, 0));

INSERT INTO Candidate (GUID, AgencyID, Allowed, EmailAddress, Password, First_Name, Last_Name, Nickname, Phone, Citizenship, extraStateProvince, extraHouseNo, extraStreetAddress, extraCity, extraPostCode, extraDateOfBirth, extraSex)
SELECT printf('00000000-0000-4000-8000-%012d', AgencyID), AgencyID, 1, 'jane.doe@example.com', 'Password1', 'Jane', 'Doe', 'Jane', '07700 900123', 'GB', 'Ms!', '14', 'Quay Street', 'Manchester', 'M3 4LZ', '/Date(631152000000)/', 'F' FROM Agency;

INSERT INTO Received (AgencyID, GUID, Kind, Name, Data)
SELECT AgencyID, printf('00000000-0000-4000-8000-%012d', AgencyID), 'cv', 'Jane Doe CV.txt', CAST('Jane Doe, mechanical engineer: ten years of offshore maintenance.' AS BLOB) FROM Agency;

INSERT INTO Application (ApplicationID, GUID, JobID, CVID, Filters)
SELECT AgencyID * 100 + column1, GUID, AgencyID * 100 + column2, (SELECT ID FROM Received WHERE Received.GUID = Candidate.GUID), 'JCO!' FROM Candidate, (VALUES (1, 5), (2, 2));

INSERT INTO Status (ApplicationID, Status)
SELECT AgencyID * 100 + column1, column2 FROM Agency, (VALUES (1, 1), (1, 2), (2, 1), (2, 8));
